namespace ServiceToolUart.Entity;

/// <summary>
/// Describes one conversion job: the source format, the file kind and version, the system type and
/// the input paths. FilePathCollection has no setter and is filled in place.
/// </summary>
public class ConvertEntity
{
    /// <summary>
    /// 変換元の通信フォーマットを取得・設定します。
    /// </summary>
    public CommunicationFormat CommunicationFormat { get; set; }

    /// <summary>
    /// 読込バージョンを取得・設定します。
    /// </summary>
    public FileType CompliantType { get; set; }

    /// <summary>
    /// ファイルの種類を取得・設定します。
    /// </summary>
    public FileType FileType { get; set; }

    /// <summary>
    /// ファイルバージョンを取得・設定します。
    /// </summary>
    public int FileVersion { get; set; }

    /// <summary>
    /// システム種別を取得・設定します。
    /// </summary>
    public SystemType SystemType { get; set; }

    /// <summary>
    /// ファイルパスのコレクションを取得・設定します。
    /// </summary>
    public List<string> FilePathCollection { get; } = new();
}
