// Stand-in for the Tapjoy SDK's event call: logs each event the game sends.
using UnityEngine;

public static class TapjoyManager
{
    public static void DoTapjoy(string id)
    {
        Debug.Log("Tapjoy event " + id);
    }
}
