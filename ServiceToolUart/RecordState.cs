/*
 * Recording states; Running is zero and therefore the default value.
 */
namespace ServiceToolUart
{
    public enum RecordState
    {
        Running,
        Pause,
        Stoped
    }
}
