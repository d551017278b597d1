/*
 * Abstracts a device that is opened, closed, read and written through byte buffers with an offset
 * and a count.
 */
namespace ServiceToolUart.Controller
{
    public interface IDevice
    {
        bool IsOpen { get; }

        void Close();
        void Open();
        int Read(byte[] buffer, int offset, int count);
        void Write(byte[] buffer, int offset, int count);
    }
}
