/*
 * Byte offsets in serial SWRT data; MilliSecond at 133 is the last byte of the 134-byte
 * SerialSwrtFile record.
 */
namespace ServiceToolUart
{
    public enum SerialSwrtDataIndex
    {
        Command1 = 0 + 0,
        Command2 = 0 + 1,
        Status = 0 + 124,
        Year = 0 + 126,
        Month = 0 + 128,
        Day = 0 + 129,
        Hour = 0 + 130,
        Minute = 0 + 131,
        Second = 0 + 132,
        MilliSecond = 0 + 133,
    }

}
