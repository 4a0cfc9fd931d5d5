using System;

//*************************************************************************
/// <summary>
/// Time spans as the menus show them.
/// </summary>
//*************************************************************************
public static class TimeExtension
{
    /// <summary>
    /// The span in its largest whole unit: days, else hours, else minutes (at least one).
    /// </summary>
    public static string LocalizedShortString(this TimeSpan ts)
    {
        if (ts.TotalDays >= 1) {
            return string.Format(Localization.instance.Get("TIME_Days"), (int)ts.TotalDays);
        }
        if (ts.TotalHours >= 1) {
            return string.Format(Localization.instance.Get("TIME_Hours"), (int)ts.TotalHours);
        }
        return string.Format(Localization.instance.Get("TIME_Minutes"), Math.Max(1, (int)ts.TotalMinutes));
    }
}
