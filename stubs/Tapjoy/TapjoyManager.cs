// Stand-in for the Tapjoy SDK's event call: records each event the game sends.
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyManager
{
    public static readonly List<string> Events = new List<string>();

    public static void DoTapjoy(string id)
    {
        Events.Add(id);
        Debug.Log("Tapjoy event " + id);
    }
}
