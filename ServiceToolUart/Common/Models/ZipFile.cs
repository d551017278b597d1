/*
 * Reads an EEPROM collection ZIP archive forward, entry by entry, and passes the bytes of each
 * entry whose name starts with a given prefix to a callback. ExtractCycles uses the "Cycle"
 * prefix, splits each entry into an 8-byte binary timestamp and the frame bytes, and keeps them in
 * archive order. ExtractDump uses the "Dump" prefix and keeps the bytes of the matching entry.
 * Every call to Extract opens the file again, so reading both the cycles and the dump takes two
 * passes over the archive.
 */
using ICSharpCode.SharpZipLib.Zip;
using ServiceToolUart.Entity;
using ServiceToolUart.Models;

namespace ServiceToolUart.Common.Models;

/// <summary>
/// 収集したEEPROMファイル（ZIP形式）からサイクルフレームとEEPROMダンプを取り出します。
/// ファイルは<see cref="Controller.EepromCollectData.Write"/>が書き込みます。
/// </summary>
public class ZipFile
{
    /// <summary>
    /// EEPROMダンプのエントリ名（ダンプのバイト列そのまま）
    /// </summary>
    public const string DumpEntryName = "Dump";

    /// <summary>
    /// サイクルフレームのエントリ名の先頭（"Cycle0", "Cycle1", ...の受信順に1フレーム1エントリ。受信時刻<see cref="DateTime.ToBinary"/>の8バイトに続けてフレームのバイト列）
    /// </summary>
    public const string CycleEntryName = "Cycle";

    /// <summary>
    /// サイクルフレームを受信順に取り出します。
    /// </summary>
    /// <param name="filePath">EEPROMファイルパス</param>
    /// <param name="parameter">パラメータ（フレームはそのまま格納されているため使用しません）</param>
    /// <returns>サイクルフレーム</returns>
    public IEnumerable<FrameBuffer> ExtractCycles(string filePath, IParameter parameter)
    {
        // The frames are gathered into a list before returning, so the archive is fully read and
        // closed by the time the caller gets the result.
        var frames = new List<FrameBuffer>();
        Extract(filePath, CycleEntryName, bytes =>
        {
            // The first 8 bytes hold the DateTime.ToBinary value that EepromCollectData.Write
            // stores before each frame; an entry shorter than 8 bytes makes BitConverter throw.
            var time = DateTime.FromBinary(BitConverter.ToInt64(bytes, 0));
            // The range copies everything after the timestamp, so a 20-byte entry gives a 12-byte
            // frame.
            frames.Add(new FrameBuffer(time, bytes[sizeof(long)..]));
        });
        return frames;
    }

    /// <summary>
    /// EEPROMダンプを取り出します。
    /// </summary>
    /// <param name="filePath">EEPROMファイルパス</param>
    /// <returns>EEPROMダンプ（ダンプがない場合は空）</returns>
    public IEnumerable<byte> ExtractDump(string filePath)
    {
        var dump = Array.Empty<byte>();
        // If several entries start with "Dump", the last one read wins; if there are none, the
        // empty array is returned.
        Extract(filePath, DumpEntryName, bytes => dump = bytes);
        return dump;
    }

    /// <summary>
    /// 名前が指定した文字列で始まるエントリをファイル内の順に読み取ります。
    /// </summary>
    private static void Extract(string filePath, string entryName, Action<byte[]> read)
    {
        using var zip = new ZipInputStream(System.IO.File.OpenRead(filePath));
        while (zip.GetNextEntry() is ZipEntry entry)
        {
            // The prefix match is ordinal and case-sensitive, and "Cycle" matches "Cycle0" through
            // "Cycle12" and beyond alike, so order comes from the archive, not from the number.
            if (!entry.Name.StartsWith(entryName, StringComparison.Ordinal))
            {
                continue;
            }
            using var bytes = new MemoryStream();
            // Only the current entry's data is copied, because the stream reports its end at the
            // entry boundary.
            zip.CopyTo(bytes);
            // A fresh array is made for each entry, so the callback may keep it.
            read(bytes.ToArray());
        }
    }
}
