/*
 * Parses the serial link's byte stream into measurement records. Received buffers are appended to
 * a working buffer and scanned for frames opened by two consecutive 0xF8 bytes and closed by 0x0A,
 * with a checksum over the payload. Good frames go to StoreMeasure; for DD4 and Hws files it
 * merges each record into a combined frame started from the pool's newest frame, and other file
 * types use the base storage. Partial frames are kept for the next Analyze call.
 */
using ServiceToolUart.Entity;

namespace ServiceToolUart.Measurement;

public class SerialScrutineer : AbstractScrutineer
{
    protected override byte Stx => _stx;
    protected override byte Etx => _etx;

    protected override int PacketLength => 128;

    readonly byte _stx = 0xf8;
    readonly byte _etx = 0x0A;

    readonly List<byte> _temporaryBuffer =[];

    public SerialScrutineer()
    {
    }

    public SerialScrutineer(int capacity) : base(capacity)
    {
    }

    protected override void Analyze()
    {
        lock (Queue)
        {
            if (Queue.Count < 1) return;
            var buffer = Queue.Dequeue();
            _temporaryBuffer.AddRange(buffer);
        }

        // Scanning waits until at least 130 bytes are buffered.
        if (_temporaryBuffer.Count < this.PacketLength + 2) return;

        var data = new List<byte>();

        int blockCount = 0;
        var isMeasureBlock = false;
        int sum = 0;
        for (int i = 0; i <= this._temporaryBuffer.Count - 1; i++)
        {
            if (isMeasureBlock)
            {
                // A frame ends only when 0x0A arrives while data holds both start bytes plus 127
                // payload bytes (Count 129); a 0x0A arriving earlier is treated as payload.
                if ((_temporaryBuffer[i] == Etx) && (data.Count - 1 == PacketLength))
                {
                    // The payload bytes must sum to 0 mod 256 (127 bytes totalling 512 pass); the
                    // start bytes are not part of the sum.
                    if (sum == 0)
                    {
                        // Drops the two start bytes, leaving the 127-byte record.
                        data.RemoveRange(0, 2);
                        StoreMeasure([.. data]);
                        Task.Delay(10).Wait();

                        _success++;
                        OnAnalyzed();
                    }
                    else
                    {
                        _failure++;
                    }

                    blockCount = 0;
                    isMeasureBlock = false;
                    data.Clear();
                }
                else if (data.Count > PacketLength)
                {
                    blockCount = 0;
                    isMeasureBlock = false;
                    data.Clear();
                    _failure++;
                }
                else
                {
                    data.Add(_temporaryBuffer[i]);
                    sum = (sum + _temporaryBuffer[i]) % 256;
                }
            }
            else
            {
                if (_temporaryBuffer[i] == Stx)
                {
                    data.Add(_temporaryBuffer[i]);
                    blockCount++;
                }
                else
                {
                    // Any other byte outside a frame drops pending start bytes, so the two 0xF8
                    // bytes must be adjacent; a third 0xF8 becomes the first payload byte.
                    data.Clear();
                    blockCount = 0;
                }

                isMeasureBlock = blockCount == 2 ? true : false;
                // The sum restarts at zero on every byte outside a frame, so it covers only the
                // bytes collected after the second start byte.
                sum = 0;
            }
        }

        // Leftover start bytes or a partial frame are carried over; a partial frame is rescanned
        // from its start bytes, so its sum is rebuilt.
        this._temporaryBuffer.Clear();
        this._temporaryBuffer.AddRange(data);
    }

    protected override void StoreMeasure(byte[] measure)
    {
        if (NeedOccationData())
        {
            StoreMeasureOccasion(measure);
        }
        else
        {
            base.StoreMeasure(measure);
        }
    }

    private bool NeedOccationData()
    {
        // Occasion storage applies only to the serial format with a DD4 or Hws record file.
        return SerialSetting.CommunicationFormat == CommunicationFormat.Serial &&
            (RecordEntity.FileType == FileType.DD4 || RecordEntity.FileType == FileType.Hws);
    }

    private void StoreMeasureOccasion(byte[] measure)
    {
        int frameLength = 0;
        int command2Index = 0;

        // Both file types take the frame length from DataLength and read the record number at
        // index 1.
        switch (RecordEntity.FileType)
        {
            case FileType.DD4:
                frameLength = (int)DataLength.Dd4File;
                command2Index = 1;
                break;
            case FileType.Hws:
                frameLength = (int)DataLength.HwsFile;
                command2Index = 1;
                break;
            default:
                break;
        }
        StoreMeasureOccation(measure, frameLength, command2Index);
    }

    private void StoreMeasureOccation(byte[] measure, int frameLength, int command2Index)
    {
        var date = DateTime.Now;
        var frameValue = new byte[frameLength];

        // Starts from a copy of the pool's newest frame and its time, so each record updates only
        // its own part; with an empty pool the frame starts zeroed and stamped with the current
        // time.
        if (BufferPool.UsingReady)
        {
            BufferPool.MostRecently.Value.CopyTo(frameValue);
            date = BufferPool.MostRecently.Time;
        }

        // Record numbers 0 to 4 fill interleaved slots at stride 5: for number 2, payload byte i
        // goes to index i * 5 + 2, so i = 3 writes index 17 from measure[5].
        var no = measure[command2Index];
        switch (no)
        {
            case 0x00:
                for (int i = 0; i <= 123; i++)
                {
                    frameValue[(i * 5) + no] = measure[(i + command2Index + 1)];
                }
                // Record 0 restamps the combined frame with the current time.
                date = DateTime.Now;
                break;
            case 0x01:
            case 0x02:
            case 0x03:
            case 0x04:
                for (int i = 0; i <= 123; i++)
                {
                    frameValue[(i * 5) + no] = measure[(i + command2Index + 1)];
                }
                break;
            case 0x08:
                // Record 8 copies up to 124 bytes contiguously after the five interleaved sections
                // (OutUnit * 5), then marks the next byte with 0xff when it fits.
                var offset = (int)DataLength.OutUnit * 5;
                offset += ((int)DataLength.InUnit * (no - 8));
                for (int i = 0; i <= 123 && i + offset < frameValue.Length; i++)
                {
                    frameValue[i + offset] = measure[(i + command2Index + 1)];
                }
                if (124 + offset < frameValue.Length)
                    frameValue[124 + offset] = 0xff;
                break;
        }

        // Other record numbers still add a frame, an unchanged copy of the newest one.
        var frame = new FrameBuffer(date, frameValue);

        // The frame list is locked while the combined frame is appended and, beyond Capacity, the
        // oldest frame is dropped.
        lock (BufferPool.Frame)
        {
            BufferPool.Frame.Add(frame);
            if (BufferPool.Frame.Count > Capacity)
            {
                BufferPool.Frame.RemoveAt(0);
            }
        }
    }
}
