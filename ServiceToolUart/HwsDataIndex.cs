/*
 * Offsets in HWS data; Year and Hour are written as a position plus 128.
 */
namespace ServiceToolUart
{
    public enum HwsDataIndex
    {
        Command1 = 0,
        Command2 = 1,
        Year = 500 + 128,
        Hour = 492 + 128,
    }
}
