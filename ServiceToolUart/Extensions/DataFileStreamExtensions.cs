/*
 * Checks whether a data file stream starts with a valid header for its concrete type. Each case
 * except the HWS one reads from the stream, which advances its position.
 */
using System.IO;
using System.Linq;

using ServiceToolUart.File;

namespace ServiceToolUart.Extensions;

/// <summary>
/// データファイルストリーム <see cref="DataFileStream"/> の拡張メソッドを提供します。
/// </summary>
public static class DataFileStreamExtensions
{
    /// <summary>
    /// データストリームのヘッダが有効かどうかを判定します。
    /// </summary>
    /// <param name="self">このメソッドが呼び出されるインスタンス <see cref="DataFileStream"/>。</param>
    /// <param name="filePath">ファイルパス。</param>
    /// <returns>ヘッダの有無。</returns>
    public static bool HasValidHeader(this DataFileStream self, string filePath)
    {
        switch (self)
        {
            // Reads as many bytes as the SWRT signature and accepts either the Data or the NewData
            // signature.
            case SwrtFileStream stream:
                SwrtFileHeader swrtHeader = new(stream.Format);
                byte[] swrtAddress = new byte[swrtHeader.Data.Length];
                _ = stream.Read(swrtAddress);
                return swrtHeader.Data.SequenceEqual(swrtAddress) || swrtHeader.NewData.SequenceEqual(swrtAddress);
            case Dd5FileStream stream:
                byte[] dd5header = new byte[5];
                _ = stream.Read(dd5header);
                // Bytes 3 and 4 of the five-byte prefix give the data count; a zero or negative
                // count is rejected.
                System.Int16 dd5dataCount = System.BitConverter.ToInt16(dd5header, 3);
                if (dd5dataCount <= 0)
                    return false;
                // For a count of 10, 11 more bytes are read and the last one must equal HeaderEtx.
                byte[] dd5footer = new byte[dd5dataCount + 1];
                _ = stream.Read(dd5footer);
                return dd5footer.Last() == stream.HeaderEtx;
            case HwsFileStream:
                // HWS is judged only by a case-insensitive ".HWS" extension; the stream itself is
                // not read.
                return System.String.Equals(".HWS", System.IO.Path.GetExtension(filePath).ToUpperInvariant());
            case Dd4FileStream stream:
                // DD4 needs only a length of at least 128 bytes.
                if (stream.Length < 128)
                    return false; // バッファサイズ 128 Byteに満たない
                return true;
        }
        // Any other stream type is treated as invalid.
        return false;
    }
}
