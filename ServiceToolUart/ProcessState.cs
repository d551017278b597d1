/*
 * Process states; Standby is zero and therefore the default value.
 */
namespace ServiceToolUart
{
    public enum ProcessState
    {
        Standby,
        Running,
        Cancel,
        Error,
        Completed,
        Start,
        Timeout,
        Unsupported,
    }
}
