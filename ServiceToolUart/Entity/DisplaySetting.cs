using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

/// <summary>
/// メンテナンスモニタの表示設定クラスを定義します。
/// </summary>
public sealed class DisplaySetting
{
    /// <summary>
    /// タイムスタンプの表示スタイルを取得・設定します。
    /// </summary>
    public DisplayStyle? TimeStamp { get; set; }

    /// <summary>
    /// タイムスタンプの表示スタイルを持っているかどうかを取得します。
    /// </summary>
    public bool HasTimeStamp
    {
        // True whenever any TimeStamp style is assigned.
        get { return !(TimeStamp == null); }
    }

    /// <summary>
    /// 表示番号を取得・設定します。
    /// </summary>
    public string No { get; set; } = string.Empty;

    /// <summary>
    /// 表示タイトルを取得・設定します。
    /// </summary>
    public string Title { get; set; } = string.Empty;

    /// <summary>
    /// 表示フォーマットのスタイルクラスリストを取得します。
    /// </summary>
    public List<DisplayStyle> Format { get; } = new();

    /// <summary>
    /// 表示定義のスタイルクラスのリストを取得します。
    /// </summary>
    public List<DisplayStyle> Data { get; } = new();

    /// <summary>
    /// 表示計算するクラスのリストを取得します。
    /// </summary>
    public List<DisplayConvert> Converts { get; } = new();
}

/// <summary>
/// メンテナンスモニタの表示スタイルを定義します。
/// </summary>
public sealed class DisplayStyle
{
    /// <summary>
    /// 表示位置のX座標を取得・設定します。
    /// </summary>
    public int X { get; set; }

    /// <summary>
    /// 表示位置のY座標を取得・設定します。
    /// </summary>
    public int Y { get; set; }

    /// <summary>
    /// 表示するデータの種類を取得・設定します。
    /// </summary>
    public string Type { get; set; } = string.Empty;

    /// <summary>
    /// 色コードを取得・設定します。
    /// </summary>
    public int Color { get; set; } = 7;

    /// <summary>
    /// 表示する文字列を取得・設定します。
    /// </summary>
    public string Value { get; set; } = string.Empty;

    /// <summary>
    /// 表示データのアドレス値を取得・設定します。
    /// </summary>
    public int Address { get; set; }

    /// <summary>
    /// 値の分割表示指定かどうかを取得します。
    /// </summary>
    public bool IsVerticalType { get => Type.IsKeyword("192"); }
}
