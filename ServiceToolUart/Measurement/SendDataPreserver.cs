/*
 * Builds the request frame from the current TransferSetting, hands it to the format-specific
 * accumulator, and records the send time; the receivers call Preserve both to send and to resend
 * requests.
 */
using ServiceToolUart.File;

namespace ServiceToolUart.Measurement;

public class SendDataPreserver
{
    private readonly ISendDataAccumulator _accumulator;

    public BufferPool BufferPool { get; set; }

    public TransferSettingEntity TransferSetting { get; set; }

    public DateTime LastSendTime { get; private set; }

    public SendDataPreserver(CommunicationFormat format, Queue<byte[]> queue, BufferPool bufferPool)
    {
        this._accumulator = SendDataAccumulatorFactory.Create(format, queue);
        BufferPool = bufferPool;
        LastSendTime = DateTime.Now;
    }

    public void Preserve()
    {
        Accumulate(GetByteArray());
        LastSendTime = DateTime.Now;
    }

    /// <summary>
    /// The layout is [Count + 4, Count, address low, address high, data..., checksum];
    /// Convert.ToByte throws OverflowException if Count + 4 or the address high byte exceeds 255.
    /// </summary>
    protected byte[] GetByteArray()
    {
        List<byte> data =[
            Convert.ToByte(TransferSetting.Count + 4),
            Convert.ToByte(TransferSetting.Count),
            Convert.ToByte(TransferSetting.Address % 256),
            Convert.ToByte(TransferSetting.Address / 256)
        ];

        for (int i = 0; i < TransferSetting.Data.Length; i++)
        {
            data.Add(TransferSetting.Data[i]);
        }

        int sum = 0;
        // The checksum makes every byte after the first sum to zero mod 256. For Count 2, address
        // 0x0102 and data {0x00, 0x10}, the sum is 2 + 2 + 1 + 0 + 16 = 21, so 0x100 - 21 = 235 is
        // appended; a zero sum appends 0 instead of 0x100.
        for (int i = 1; i < data.Count; i++)
        {
            sum += data[i];
            sum &= 0xff;
        }
        if (sum > 0)
        {
            data.Add(Convert.ToByte(0x100 - sum));
        }
        else
        {
            data.Add(0);
        }

        return [.. data];
    }

    protected void Accumulate(byte[] buffer)
    {
        this._accumulator.Accumulate(buffer);
    }
}
