/*
 * Extracts measurement packets from the parallel link's nibble stream. Received buffers are
 * appended to a working buffer and scanned for packets framed by start byte 69 and end byte 74.
 * Each packet's low nibbles are stored and counted as a success, and overlong packets are counted
 * as failures.
 */
namespace ServiceToolUart.Measurement;

public class ParallelScrutineer : AbstractScrutineer
{
    protected override byte Stx => _stx;
    protected override byte Etx => _etx;

    protected override int PacketLength => 256;

    readonly byte _stx = 69;
    readonly byte _etx = 74;

    readonly List<byte> _temporaryBuffer = [];

    public ParallelScrutineer()
    {
    }

    public ParallelScrutineer(int capacity) : base(capacity)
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

        // Scanning waits for at least 258 bytes, that is, 256 plus both delimiters.
        if (_temporaryBuffer.Count < PacketLength + 2) return;

        var data = new List<byte>();

        var isMeasureBlock = false;
        for (int i = 0; i <= this._temporaryBuffer.Count - 1; i++)
        {
            if (isMeasureBlock)
            {
                // Payload bytes are masked to the range 0 to 15, so neither delimiter can appear
                // inside the collected data.
                if (_temporaryBuffer[i] == Etx)
                {
                    data.RemoveAt(0);
                    StoreMeasure([.. data]);
                    isMeasureBlock = false;
                    data.Clear();

                    _success++;
                    OnAnalyzed();
                }
                else if (data.Count > PacketLength)
                {
                    isMeasureBlock = false;
                    data.Clear();
                    _failure++;
                }
                else
                {
                    data.Add(Convert.ToByte(_temporaryBuffer[i] & 0x0f));
                }
            }
            else
            {
                if (_temporaryBuffer[i] == Stx)
                {
                    data.Add(_temporaryBuffer[i]);
                    isMeasureBlock = true;
                }
            }
        }

        // The unfinished packet, beginning with its start byte, is carried over and rescanned on
        // the next call; masking its nibbles again leaves them unchanged.
        this._temporaryBuffer.Clear();
        this._temporaryBuffer.AddRange(data);
    }
}
