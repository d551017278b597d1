/*
 * Time-field offsets written as position plus 130, for example Year = 118 + 130 = 248.
 */
namespace ServiceToolUart
{
    public enum ParallelSwrtDataIndex
    {
        Year = 118 + 130,
        Month = 120 + 130,
        Day = 121 + 130,
        Hour = 122 + 130,
        Minute = 123 + 130,
        Second = 124 + 130,
        MilliSecond = 125 + 130,
    }

}
