/*
 * Holds a received-data queue and a send-data queue of byte arrays, both starting empty.
 */
namespace ServiceToolUart.Entity;

public sealed class QueuingBuffer
{
    public QueuingBuffer()
    {
        _receivedData = [];
        _sendData = [];
    }

    private Queue<byte[]> _receivedData;

    /// <summary>
    /// The lock is taken on the current queue instance and covers only reading or replacing the
    /// reference; enqueue and dequeue on the returned queue happen outside it.
    /// </summary>
    public Queue<byte[]> ReceivedData
    {
        get
        {
            lock (_receivedData)
            {
                return _receivedData;
            }
        }
        set
        {
            lock (_receivedData)
            {
                _receivedData = value;
            }
        }
    }

    private Queue<byte[]> _sendData;

    public Queue<byte[]> SendData
    {
        get
        {
            lock (_sendData)
            {
                return _sendData;
            }
        }
        set
        {
            lock (_sendData)
            {
                _sendData = value;
            }
        }
    }
}
