/*
 * Countdown captions for the limited offer: seconds left as hours:minutes:seconds.
 */
using System;

public static class LimitedTimeSpan
{
    public static string UpdateLeftTime(float leftTime)
    {
        TimeSpan span = TimeSpan.FromSeconds(Math.Max(0, (int)leftTime));
        return string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
    }

    public static string UpdateHotSaleTime(float leftTime)
    {
        return UpdateLeftTime(leftTime);
    }
}
