/*
 * Maps the communication format to its send accumulator and gives it the shared outgoing queue.
 * Serial passes bytes through unchanged, parallel splits them into nibbles, and any other format
 * throws ArgumentException.
 */
namespace ServiceToolUart.Measurement;

public static class SendDataAccumulatorFactory
{
    public static ISendDataAccumulator Create(CommunicationFormat format, Queue<byte[]> queue)
    {
        return format switch
        {
            CommunicationFormat.Serial => new SerialSendDataAccumulator() { Queue = queue },
            CommunicationFormat.Parallel => new ParallelSendDataAccumulator() { Queue = queue },
            _ => throw new ArgumentException("対応していない通信フォーマットです。", nameof(format)),
        };
    }
}
