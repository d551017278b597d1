/*
 * Positions in a serial packet; EndMark sits at index 0x7f, which is 127.
 */
namespace ServiceToolUart
{
    public enum SerialPacketIndex
    {
        StartMark1 = 0,
        StartMark2 = 1,
        Command1 = 2,
        Command2 = 3,
        EndMark = 0x7f,
    }

}
