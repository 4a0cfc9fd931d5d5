/*
 * Keeps a static reference to itself that is set only in Start, so Instance() returns null until
 * Start runs; Initiate does nothing.
 */
using UnityEngine;

public class CardsShowerController : MonoBehaviour
{
    private static CardsShowerController mInstance = null;

    private UISprite mIcon;

    public static CardsShowerController Instance()
    {
        return mInstance;
    }

    public void Initiate()
    {
    }
    void Start()
    {
        mInstance = this;
    }
}
