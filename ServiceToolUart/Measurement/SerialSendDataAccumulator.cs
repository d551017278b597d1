/*
 * Enqueues each outgoing buffer unchanged while holding the queue's lock.
 */
namespace ServiceToolUart.Measurement;

public class SerialSendDataAccumulator : AbstractSendDataAccumulator
{
    public override void Accumulate(byte[] buffer)
    {
        lock (Queue)
        {
            Queue.Enqueue(buffer);
        }
    }
}
