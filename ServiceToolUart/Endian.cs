/*
 * Byte order choice; Big is zero and therefore the default.
 */
namespace ServiceToolUart
{
    public enum Endian
    {
        Big,
        Little,
    }
}
