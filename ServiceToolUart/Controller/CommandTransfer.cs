/*
 * Enqueues each buffer handed over by the base transfer into a caller-supplied queue, locking on
 * that queue so other threads can share it.
 */
using ServiceToolUart.Common;

namespace ServiceToolUart.Controller;

public class CommandTransfer : AbstractTransfer
{
    private readonly Queue<Byte[]> _queue;

    public CommandTransfer(Queue<Byte[]> queue)
    {
        _queue = queue;
    }

    protected override void SetBuffer(byte[] buffer)
    {
        lock (_queue)
        {
            _queue.Enqueue(buffer);
        }
    }
}
