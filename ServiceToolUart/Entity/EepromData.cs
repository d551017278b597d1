/*
 * Holds a copied byte image laid out in 64-byte blocks and reads single bytes by block number and
 * offset. Enumeration yields the bytes in their original order.
 */
using System.Collections;

namespace ServiceToolUart.Entity;

public class EepromData : IEnumerable<byte>
{
    private const int BlockLength = 64;
    private readonly IList<byte> _baseData;

    public EepromData(IEnumerable<byte> source)
    {
        _baseData = new List<byte>(source);
    }

    public byte GetField(byte blockNo, byte address)
    {
        // The index is blockNo * 64 + address, so block 2, address 5 reads element 133. An address
        // above 63 reads into the following block.
        return (_baseData[(blockNo * BlockLength + address)]);
    }

    #region IEnumerable<byte> の実装

    public IEnumerator<byte> GetEnumerator()
    {
        return _baseData.GetEnumerator();
    }
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    #endregion
}
