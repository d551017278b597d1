/*
 * Converts a SWRT signal-abbreviation file into a DD5 data file in the application's temp
 * directory by setting up source and destination entities and running ConvertController
 * synchronously. The file version and communication format passed to the constructor apply to
 * every conversion made by the instance. Clear empties that temp directory.
 */
using System.IO;

using ServiceToolUart.Common.Utils;
using ServiceToolUart.File;

namespace ServiceToolUart.Entity;

/// <summary>
/// SWRTファイル変換を制御する機能を表します。
/// </summary>
public class SwrtFileConvertController
{
    /// <summary>
    /// Static, so every instance writes into and clears the same folder.
    /// </summary>
    private static readonly string DumpFolderPath = AppUtils.GetTempDirectory();
    private int fileVersion;
    private CommunicationFormat format;

    /// <summary>
    /// <see cref="SwrtFileConvertController"/> クラスの新しいインスタンスを
    /// 初期化します。
    /// </summary>
    /// <param name="fileVersion">ファイルバージョン。</param>
    /// <param name="format">通信方式。</param>
    public SwrtFileConvertController(int fileVersion, CommunicationFormat format)
    {
        this.fileVersion = fileVersion;
        this.format = format;
    }

    /// <summary>
    /// 信号略称ファイル<see cref="FileType.SWRT"/>を<see cref="FileType.DD5"/>に変換します。
    /// </summary>
    /// <param name="source">信号略称ファイル。</param>
    /// <returns>変換により作成されたデータファイルパス。</returns>
    public string Convert(string source)
    {
        // For a source of "C:\data\abc.swrt" the result is "<temp>\abc.ddw"; sources with the same
        // base name map to the same path, so a later conversion overwrites an earlier one.
        var destination = DumpFolderPath + @"\" + Path.GetFileNameWithoutExtension(source) + ".ddw";
        Convert(source, destination);
        return destination;
    }

    /// <summary>
    /// 変換により作成された一時ファイルを削除します。
    /// </summary>
    public void Clear()
    {
        // A missing folder is not an error; there is simply nothing to delete.
        if (!Directory.Exists(DumpFolderPath))
            return;

        // Deletes every file in the folder, not only those this instance produced; subdirectories
        // are left alone.
        var files = Directory.GetFiles(DumpFolderPath);
        foreach (var item in files)
            System.IO.File.Delete(item);
    }

    #region Privates

    /// <summary>
    /// 指定ファイルパスのファイルを別の方式形式に変換します。メソッドは同期的に処理を進行します。
    /// </summary>
    /// <param name="source">変換元のファイルパス。</param>
    /// <param name="destination">変換先のファイルパス。</param>
    private void Convert(string source, string destination)
    {
        // The source is fixed to SWRT in the configured format; its FileVersion and SystemType
        // keep their default values.
        var sourceEntity = new ConvertEntity();
        sourceEntity.CommunicationFormat = format;
        sourceEntity.FileType = FileType.SWRT;
        sourceEntity.FilePathCollection.Add(source);

        var destinationEntity = new ConvertEntity();
        destinationEntity.FileVersion = fileVersion;
        destinationEntity.CommunicationFormat = format;
        // The output is always a Multi-system DD5 file.
        destinationEntity.SystemType = SystemType.Multi;
        destinationEntity.FileType = FileType.DD5;
        destinationEntity.FilePathCollection.Add(destination);

        var convert = new ConvertController()
        {
            SourceEntity = sourceEntity,
            DestinationEntity = destinationEntity,
        };

        // Execute catches its own exceptions, logs them and reports them through events; no
        // handler is attached here, so a failure does not propagate to Convert's caller.
        convert.Execute();
    }
    #endregion
}
