/*
 * Declares one method that takes a byte array to accumulate.
 */
namespace ServiceToolUart.Measurement
{
    public interface ISendDataAccumulator
    {
        void Accumulate(byte[] buffer);
    }
}
