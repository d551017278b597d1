/*
 * Transfer frame kinds; None is zero and therefore the default.
 */
namespace ServiceToolUart
{
    public enum TransferFrameType
    {
        None,
        Swrt,
        Bulk,
        Individual,
        Clear,
    }
}
