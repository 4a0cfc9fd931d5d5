using System;
using UnityEngine;

/// <summary>
/// The server's clock. "CPP time" is whole seconds since 1970-01-01 (UTC); it is shown in the
/// server's time zone, whose offset (seconds east of UTC) the gate sends as timeoffset.
/// </summary>
public class ServerTime : MonoSingleton<ServerTime>
{
    public static readonly DateTime CPP_TIME_0 = new DateTime(1970, 1, 1);

    private static int s_timeOffset = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds;
    private static int s_syncedTime = DateTime2CPPTime(DateTime.UtcNow.AddSeconds(s_timeOffset));
    private static float s_syncedAt = Time.realtimeSinceStartup;

    public static void SetTimeOffset(int offset)
    {
        s_timeOffset = offset;
    }

    public void SyncTime(int serverTime)
    {
        s_syncedTime = serverTime;
        s_syncedAt = Time.realtimeSinceStartup;
    }

    public static DateTime Now
    {
        get { return CPPTime2DateTime(s_syncedTime).AddSeconds(Time.realtimeSinceStartup - s_syncedAt); }
    }

    public static DateTime CPPTime2DateTime(int cppTime)
    {
        return CPP_TIME_0.AddSeconds((double)cppTime + s_timeOffset);
    }

    public static int DateTime2CPPTime(DateTime dt)
    {
        return (int)((dt - CPP_TIME_0).TotalSeconds - s_timeOffset);
    }
}
