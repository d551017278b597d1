/*
 * Members equal their hours; Second_1 follows OneDay implicitly and so equals 25.
 */
namespace ServiceToolUart
{
    public enum Cycle
    {
        None = 0,
        OneHour = 1,
        SixHour = 6,
        TwelveHour = 12,
        OneDay = 24,
        Second_1,
    }
}
