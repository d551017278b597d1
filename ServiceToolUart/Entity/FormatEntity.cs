using System.Text;
using System.Xml.Serialization;
using FastEnumUtility;

namespace ServiceToolUart.Entity;

/// <summary>
/// フォーマット情報
/// </summary>
public sealed class FormatEntity : IComparable
{
    /// <summary>
    /// Filled on first use from Value and kept after that, so Value must be final before the first
    /// read.
    /// </summary>
    private CompositeFormat? _compositeFormatFromValue;
    private string _key = string.Empty;

    #region プロパティ

    /// <summary>
    /// 検索キーを取得。
    /// </summary>
    public string Key
    {
        get
        {
            // Computed once on first read as "<Area name>*<Column>", with "-1" for a null or empty
            // Column. Changing Area or Column later does not change the key.
            if (string.IsNullOrEmpty(_key))
            {
                var column = "-1";
                if (!string.IsNullOrEmpty(Column))
                    column = Column;

                _key = Area.FastToString() + "*" + column;
            }
            return _key;
        }
    }

    /// <summary>
    /// エリアを取得・設定。
    /// </summary>
    public FormatArea Area { get; set; }

    /// <summary>
    /// 値から作成した複合書式を取得。
    /// </summary>
    public CompositeFormat CompositeFormatFromValue => _compositeFormatFromValue ??= CompositeFormat.Parse(Value);

    /// <summary>
    /// カラムを取得・設定。
    /// </summary>
    public string? Column { get; set; } = string.Empty;

    /// <summary>
    /// 種別を取得・設定。
    /// </summary>
    public string Type { get; set; } = string.Empty;

    /// <summary>
    /// 値を取得・設定。
    /// </summary>
    public string Value { get; set; } = string.Empty;

    /// <summary>
    /// 副値を取得。
    /// </summary>
    [XmlArrayItem(typeof(string))]
    public List<string> SubValue { get; } = [];
    #endregion

    #region コンストラクタ

    /// <summary>
    /// 初期化
    /// </summary>
    public FormatEntity()
    {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="area">エリア</param>
    public FormatEntity(FormatArea area)
    {
        Area = area;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="area">エリア</param>
    /// <param name="column">カラム</param>
    public FormatEntity(FormatArea area, string? column)
    {
        Area = area;
        Column = column;
    }
    #endregion

    #region IComparable の実装

    /// <summary>
    /// Culture-sensitive order by Key. A null argument sorts before this one. Another type throws
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object? obj)
    {
        return string.Compare(Key, ((FormatEntity?)obj)?.Key);
    }
    #endregion
}
