using UnityEngine;

/// <summary>
/// The on-screen joystick, kept on the side of the hand the player chose.
/// </summary>
public class VrJoystick : MonoBehaviour
{
    private const float JOY_X = 380f;                   // distance of the joystick from the screen's middle

    public static VrJoystick VrJoy = new GameObject("VrJoystick").AddComponent<VrJoystick>();

    public void SetJoyPos(bool leftHand)
    {
        Vector3 pos = transform.localPosition;
        pos.x = leftHand ? -JOY_X : JOY_X;
        transform.localPosition = pos;
    }
}
