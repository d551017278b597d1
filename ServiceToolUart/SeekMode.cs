/*
 * Seek origins; Begin is zero, followed by DataStart, End and Current.
 */
namespace ServiceToolUart
{
    public enum SeekMode
    {
        Begin,
        DataStart,
        End,
        Current,
    }
}
