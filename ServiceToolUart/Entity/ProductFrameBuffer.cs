/*
 * Decodes a product status frame, after dropping its first two bytes, into a connection flag,
 * outdoor or indoor type, unit address, unit counts and an offset of 128 bytes per unit.
 */
using System.Runtime.InteropServices;

namespace ServiceToolUart.Entity;

[StructLayout(LayoutKind.Auto)]
public readonly struct ProductFrameBuffer
{
    private readonly byte[] CacheValue;
    public ReadOnlySpan<byte> Value => CacheValue.AsSpan();
    /// <summary>
    /// Bytes 1 and 2 form a big-endian word, and bit 0x0800 set means indoor.
    /// </summary>
    public ProductType ProductType => (LineData & 0x0800) != 0 ? ProductType.Indoor : ProductType.Outdoor;
    /// <summary>
    /// Outdoor frames carry the address in byte 3, indoor frames in byte 10.
    /// </summary>
    public int Address => IsOutdoor ? Value[3] : Value[10];
    private int LineData => Value[1] * 256 + Value[2];
    public bool IsCenterFrame => IsOutdoor && Address == 1;
    public DateTime Time { get; }
    /// <summary>
    /// Example: indoor address 2 with IsNewTCCLINK gives (1 + 5) * 128 = 768, and outdoor address 1
    /// gives 0.
    /// </summary>
    public int Offset
    {
        get
        {
            var offset = Address - 1;

            if (!IsOutdoor)
            {
                var addressAdjust = IsNewTCCLINK ? 5 : 4;

                offset += addressAdjust;
            }

            return offset * 128;
        }
    }
    public int MaxFrameCount => OutdoorCount + IndoorCount;
    private bool IsOutdoor => ProductType is ProductType.Outdoor;
    public int OutdoorCount => Value[4];

    public int IndoorCount => Value[5];

    public bool IsConnect => Value[0] == 1;

    private bool IsNewTCCLINK { get; }

    /// <summary>
    /// A default instance has a null array and a default time, so it counts as empty.
    /// </summary>
    public bool IsEmpty => (CacheValue is null || CacheValue.Length == 0) && Time == default && !IsNewTCCLINK;

    public bool HasValue => !IsEmpty;

    public ProductFrameBuffer(FrameBuffer frame, bool isNewLantaliaLink)
    {
        CacheValue = frame.Value[2..].ToArray();
        Time = frame.Time;
        IsNewTCCLINK = isNewLantaliaLink;
    }
}
