/*
 * Byte offsets of the time-of-day fields, filling positions 252 to 255.
 */
namespace ServiceToolUart
{
    public enum DrawDataIndex
    {
        Hour = 252,
        Minute = 253,
        Second = 254,
        MilliSecond = 255,
    }
}
