/*
 * Immutable request description: Count and Address feed the request header, and the first two
 * bytes of Data are read as a big-endian block number. Every constructor ends in the span
 * overload, which copies into a new array, so later changes to the caller's list or array don't
 * reach Data.
 */
using System.Runtime.InteropServices;

namespace ServiceToolUart.Measurement;

[StructLayout(LayoutKind.Auto)]
public readonly struct TransferSettingEntity
{
    public int Count { get; }

    public int Address { get; }

    public byte[] Data { get; }

    /// <summary>
    /// Gives an empty Data array; default(TransferSettingEntity) bypasses constructors and leaves
    /// Data null.
    /// </summary>
    public TransferSettingEntity() : this(0, 0, Array.Empty<byte>().AsSpan())
    {
    }

    public TransferSettingEntity(int count, int address, List<byte> data) : this(count, address, CollectionsMarshal.AsSpan(data))
    {
    }

    public TransferSettingEntity(int count, int address, IEnumerable<byte> data) : this(count, address, data.ToArray().AsSpan())
    {
    }

    public TransferSettingEntity(int count, int address, ReadOnlySpan<byte> buffer)
    {
        Count = count;
        Address = address;
        Data = buffer.ToArray();
    }
}
