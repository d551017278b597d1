/*
 * Holds the cycle frames and the EEPROM dump from one collection and writes them into a ZIP
 * archive that ZipFile reads back. Each cycle frame becomes its own entry, "Cycle0", "Cycle1" and
 * so on, holding an 8-byte binary timestamp followed by the frame bytes, and the dump follows as a
 * single "Dump" entry. ProductCollectData overrides Write to store its data in another format.
 */
using System.Collections.ObjectModel;
using ICSharpCode.SharpZipLib.Zip;
using ServiceToolUart.Entity;
using ServiceToolUart.Models;

namespace ServiceToolUart.Controller;

/// <summary>
/// 収集したサイクルフレームとEEPROMデータです。
/// </summary>
public class EepromCollectData
{
    /// <summary>
    /// 収集データを初期化します。
    /// </summary>
    /// <param name="cycles">サイクルフレーム</param>
    /// <param name="data">EEPROMデータ</param>
    public EepromCollectData(ReadOnlyCollection<FrameBuffer> cycles, EepromData data)
    {
        Cycles = cycles;
        Data = data;
    }

    /// <summary>
    /// サイクルフレーム
    /// </summary>
    public ReadOnlyCollection<FrameBuffer> Cycles { get; }

    /// <summary>
    /// EEPROMデータ
    /// </summary>
    public EepromData Data { get; }

    /// <summary>
    /// 収集データをEEPROMファイル（<see cref="Common.Models.ZipFile"/>が読み取るZIP形式）に書き込みます。
    /// </summary>
    /// <param name="filePath">書き込み先のファイルパス</param>
    /// <param name="parameter">パラメータ</param>
    /// <param name="analyzer">アナライザー（EEPROMファイルでは使用しません。nullも可）</param>
    public virtual void Write(string filePath, IParameter parameter, IProtocolAnalyzer? analyzer)
    {
        // File.Create replaces any existing file, and disposing the stream at the end of the
        // method finishes the archive.
        using var zip = new ZipOutputStream(System.IO.File.Create(filePath));
        for (var i = 0; i < Cycles.Count; i++)
        {
            // The index suffix keeps the names unique; the reader relies on entry order in the
            // file, which is the same receive order.
            zip.PutNextEntry(new ZipEntry(Common.Models.ZipFile.CycleEntryName + i));
            // ToBinary keeps the DateTime kind, so FromBinary in ZipFile restores the same value
            // from these 8 bytes.
            zip.Write(BitConverter.GetBytes(Cycles[i].Time.ToBinary()));
            zip.Write(Cycles[i].Value);
        }
        zip.PutNextEntry(new ZipEntry(Common.Models.ZipFile.DumpEntryName));
        // The dump is written last even when there are no cycle frames, so every archive has a
        // "Dump" entry.
        zip.Write([.. Data]);
    }
}
