using System.IO;

using ServiceToolUart.Entity;

namespace ServiceToolUart.Documents;

/// <summary>
/// EEPROMダンプファイルに対し、読み取りおよび書き込み処理を行います。
/// </summary>
public class DumpFile
{
    /// <summary>
    /// EEPROMダンプファイルを読み取ります。
    /// </summary>
    /// <param name="filePath">EEPROMダンプファイルパス。</param>
    /// <returns><see cref="EepromData"/>オブジェクト。</returns>
    public static EepromData Read(string filePath)
    {
        // The whole dump is read into memory at once.
        byte[] data = System.IO.File.ReadAllBytes(filePath);
        return new EepromData(data);
    }

    /// <summary>
    /// EEPROMダンプファイルに書き込みます。
    /// </summary>
    /// <param name="filePath">EEPROMダンプファイルパス。</param>
    /// <param name="data"><see cref="EepromData"/>オブジェクト。</param>
    public static void Write(string filePath, EepromData data)
    {
        // The file is created or overwritten with every byte the data enumerates, in order.
        System.IO.File.WriteAllBytes(filePath, [.. data]);
    }
}
