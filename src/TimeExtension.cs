using System;

/// <summary>
/// Time helpers the menus use: CPP times (whole seconds, see ServerTime) as dates, and spans as
/// the countdowns and notices show them.
/// </summary>
public static class TimeExtension
{
    public static DateTime CPPTime2DateTime(this int cppTime)
    {
        return ServerTime.CPPTime2DateTime(cppTime);
    }

    /// <summary>
    /// All the hours (past 24 too), then minutes and seconds: "27:05:09".
    /// </summary>
    public static string FormatStringHour(this TimeSpan ts)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
    }

    /// <summary>
    /// The span in its largest whole unit, from TIME_Days, TIME_Hours or TIME_Minutes: "2 days".
    /// </summary>
    public static string LocalizedShortString(this TimeSpan ts)
    {
        if (ts.TotalDays >= 1)
        {
            return string.Format(Localization.instance.Get("TIME_Days"), (int)ts.TotalDays);
        }
        if (ts.TotalHours >= 1)
        {
            return string.Format(Localization.instance.Get("TIME_Hours"), (int)ts.TotalHours);
        }
        return string.Format(Localization.instance.Get("TIME_Minutes"), (int)ts.TotalMinutes);
    }
}
