/*
 * Communication formats with implicit values, so Serial, not None, is the zero default.
 */
namespace ServiceToolUart
{
    public enum CommunicationFormat
    {
        Serial,
        Parallel,
        ToProcessorBoard,
        Packet,
        None,
        _1K,
        General,
        Upu,
    }
}
