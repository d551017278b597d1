/*
 * Offsets in DD4 data; Year and Hour are written as position plus 128, the Dd4FileHeader length.
 */
namespace ServiceToolUart
{
    public enum Dd4DataIndex
    {
        Command1 = 0,
        Command2 = 1,
        Year = 8500 + 128,
        Hour = 8492 + 128,
    }
}
