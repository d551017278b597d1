namespace ServiceToolUart.File;

/// <summary>
/// ファイルフォーマット情報抽象クラス
/// </summary>
public abstract class AbstractFormatInfo
{
    /// <summary>
    /// ファイルヘッダ情報の長さ取得
    /// </summary>
    /// <value>
    /// ファイルヘッダ情報の長さ
    /// </value>
    public abstract int HeaderLength
    {
        // Byte count of the file header that precedes the records.
        get;
    }

    /// <summary>
    /// ファイルシステム情報の長さ取得
    /// </summary>
    /// <value>
    /// ファイルシステム情報の長さ
    /// </value>
    public abstract int RecordLength
    {
        // Byte count of one record in the file.
        get;
    }   

    /// <summary>
    /// ファイルフォーマットの屋外機データの長さ取得
    /// </summary>
    /// <value>
    /// ファイルフォーマットの屋外機データの長さ
    /// </value>
    public abstract int OutdoorDataLength
    {
        get;
    }

    /// <summary>
    /// ファイルフォーマットの屋外機ユニット長取得
    /// </summary>
    /// <value>
    /// ファイルフォーマットの屋外機ユニット長
    /// </value>
    public abstract int OutdoorUnitCount
    {
        // Number of outdoor units in the format; with OutdoorDataLength this sizes the outdoor
        // section.
        get;
    }

    /// <summary>
    /// ファイルフォーマットの室内機データの長さ取得
    /// </summary>
    /// <value>
    /// ファイルフォーマットの室内機データの長さ
    /// </value>
    public abstract int IndoorDataLength
    {
        get;
    }

    /// <summary>
    /// ファイルフォーマットの室内機ユニット長取得
    /// </summary>
    /// <value>
    /// ファイルフォーマットの室内機ユニット長
    /// </value>
    public abstract int IndoorUnitCount
    {
        // Number of indoor units in the format; with IndoorDataLength this sizes the indoor
        // section.
        get;
    }

    /// <summary>
    /// 上位アドレス識別子開始位置
    /// </summary>
    /// <value>
    /// 上位アドレス識別子開始位置
    /// </value>
    public abstract int UpperCommandIndex
    {
        // Byte offset within a record where the upper address identifier starts.
        get;
    }
    /// <summary>
    /// 下位アドレス識別子開始位置
    /// </summary>
    /// <value>
    ///  下位アドレス識別子開始位置
    /// </value>
    public abstract int LowerCommandIndex
    {
        get;
    }
    /// <summary>
    /// 年識別子開始位置
    /// </summary>
    /// <value>
    /// 年識別子開始位置
    /// </value>
    public abstract int YearStartIndex
    {
        // Byte offsets for the year and hour fields are given per format, so readers must not
        // assume a fixed layout.
        get;
    }
    /// <summary>
    /// 時間識別子開始位置
    /// </summary>
    /// <value>
    /// 時間識別子開始位置
    /// </value>
    public abstract int HourStartIndex
    {
        get;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    protected AbstractFormatInfo()
    {
    }
}
