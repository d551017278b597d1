/*
 * Builds a 0x10001-byte drawing image from received frames. Serial frames fill it by splitting
 * each payload byte into two nibbles, while parallel frames are copied as they are; the frame's
 * receive time is then stamped into fixed slots. Accumulate dispatches on Format and FileType. The
 * buffer keeps its contents across calls until Clear, so each frame overwrites only its own
 * region.
 */
namespace ServiceToolUart.Entity;

public sealed class DrawingBuffer(FileType fileType, CommunicationFormat format)
{
    private const int RawFrameLength = 128;
    private const int CommandOffset = 2;
    private readonly byte[] CurrentData = new byte[0x10001];
    public ReadOnlySpan<byte> Data => CurrentData;
    public FileType FileType { get; set; } = fileType;
    public CommunicationFormat Format { get; set; } = format;

    /// <summary>
    /// Empty frames leave the buffer untouched. The time slots are written after the data, so they
    /// overwrite whatever data landed at those positions.
    /// </summary>
    public void Accumulate(FrameBuffer frame, bool setTime = true)
    {
        if (frame.IsEmpty)
        {
            return;
        }

        var span = CurrentData.AsSpan();

        if (Format is CommunicationFormat.Serial)
        {
            AccumulateSerial(frame, span);
        }
        else
        {
            AccumulateParallel(frame);
        }

        if (setTime is false)
        {
            return;
        }

        span[(int)DrawDataIndex.Hour] = Convert.ToByte(frame.Time.Hour);
        span[(int)DrawDataIndex.Minute] = Convert.ToByte(frame.Time.Minute);
        span[(int)DrawDataIndex.Second] = Convert.ToByte(frame.Time.Second);
        // Milliseconds are stored in hundredths, so 987 ms becomes 98.
        span[(int)DrawDataIndex.MilliSecond] = Convert.ToByte(frame.Time.Millisecond / 10);
    }

    public void AccumulateRange(IEnumerable<FrameBuffer> frames)
    {
        foreach (var frame in frames)
        {
            Accumulate(frame);
        }
    }

    public void Clear()
    {
        Array.Clear(CurrentData, 0, CurrentData.Length);
    }

    private void AccumulateSerial(FrameBuffer frame, Span<byte> dataSpan)
    {
        ReadOnlySpan<byte> frameSpan;

        // A DD5 frame longer than 128 bytes is read as consecutive 128-byte blocks, and block i is
        // used only when its second byte equals i. For example, block 1 covers j 128 to 253,
        // reading frame bytes 130 to 255 into output 256 to 507, low nibble first.
        if (FileType is FileType.DD5)
        {
            frameSpan = frame.Value;

            if (frameSpan.Length > RawFrameLength)
            {
                for (var i = 0; i < frameSpan.Length / RawFrameLength; i++)
                {
                    frameSpan = frame.Value;
                    var address = frameSpan[i * RawFrameLength + 1];

                    if (i == address)
                    {
                        for (var j = address * RawFrameLength; j < (address + 1) * RawFrameLength - 2 && j * 2 + 1 < dataSpan.Length; j++)
                        {
                            frameSpan = frame.Value;
                            var index = j + 2;
                            dataSpan[j * 2] = Convert.ToByte(frameSpan[index] & 0x0F);
                            frameSpan = frame.Value;
                            dataSpan[j * 2 + 1] = Convert.ToByte(frame.Value[index] >> 4);
                        }
                    }
                }

                return;
            }
        }

        // Other frames are placed by LowerCommand at 256 output bytes per command value.
        // LowerCommand 3 starts at 768, and the 128 payload bytes of a 130-byte frame fill 768 to
        // 1023. The length check stops writing at the buffer end.
        var index1 = frame.LowerCommand * 256;

        for (var i = 0; i <= frame.Value.Length - 3 && index1 + i * 2 + 1 < dataSpan.Length; i++)
        {
            frameSpan = frame.Value;
            dataSpan[index1 + i * 2] = Convert.ToByte(frameSpan[i + 2] & 0x0F);
            frameSpan = frame.Value;
            dataSpan[index1 + i * 2 + 1] = Convert.ToByte(frameSpan[i + 2] >> 4);
        }
    }

    private void AccumulateParallel(FrameBuffer frame)
    {
        var source = frame.Value;

        // A longer source is truncated, and a shorter one overwrites only the start of the buffer.
        if (source.Length > CurrentData.Length)
        {
            source = source[..CurrentData.Length];
        }

        source.CopyTo(CurrentData);
    }
}
