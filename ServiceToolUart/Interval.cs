/*
 * Intervals in milliseconds: OneSecond is 1 * 1000 = 1000, while Ms1 is 1, a single millisecond.
 */
namespace ServiceToolUart
{
    public enum Interval
    {
        None = 0,
        OneSecond = 1 * 1000,
        FiveSeconds = 5 * 1000,
        TenSeconds = 10 * 1000,
        ThirtySeconds = 30 * 1000,
        OneMinute = 60 * 1000,
        TwoMinutes = 120 * 1000,
        FiveMinutes = 300 * 1000,
        TenMinutes = 600 * 1000,
        Ms1 = 1,
    }
}
