using UnityEngine;

/// <summary>
/// A check box: a click flips Check, and the child "Checkmark" shows it.
/// </summary>
public class PickCheckBox : MonoBehaviour
{
    public bool Check { get; set; }

    public void UpdateCheck()
    {
        transform.FindChild("Checkmark").gameObject.SetActive(Check);
    }

    void OnClick()
    {
        Check = !Check;
        UpdateCheck();
    }
}
