/*
 * Splits each outgoing byte into its high nibble and then its low nibble (0xA7 becomes 0x0A, 0x07)
 * and enqueues the result as one buffer under the queue's lock.
 */
using System.Collections.Generic;

namespace ServiceToolUart.Measurement;

public class ParallelSendDataAccumulator : AbstractSendDataAccumulator
{
    public override void Accumulate(byte[] buffer)
    {
        List<byte> data = [];
        for (int i = 0; i < buffer.Length; i++)
        {
            data.Add(Convert.ToByte(buffer[i] / 16));
            data.Add(Convert.ToByte(buffer[i] % 16));
        }
        lock (Queue)
        {
            Queue.Enqueue([.. data]);
        }
    }
}
