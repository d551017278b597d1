/*
 * Describes one named graph with its left and bottom axes, series and hidden indications.
 * Identity, ordering and hashing use only Name, and cloning copies every part.
 */
namespace ServiceToolUart.Entity;

using System.Xml.Serialization;

/// <summary>
/// グラフ項目
/// </summary>
public sealed class GraphSettingItem : ICloneable, IComparable, IComparable<GraphSettingItem>, IEquatable<GraphSettingItem>
{
    #region プロパティ

    /// <summary>
    /// 取得・設定グラフ名。
    /// </summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// 左軸を取得・設定。
    /// </summary>
    public AxisEntity LeftAxis { get; set; } = new AxisEntity();

    /// <summary>
    /// 下軸を取得・設定。
    /// </summary>
    public AxisEntity BottomAxis { get; set; } = new AxisEntity();

    /// <summary>
    /// シリーズ設定を取得。
    /// </summary>
    [XmlArray]
    [XmlArrayItem(typeof(SeriesSetting))]
    public List<SeriesSetting> Series { get; } = [];

    /// <summary>
    /// 非表示設定項目を取得・設定。
    /// </summary>
    [XmlArray]
    [XmlArrayItem(typeof(IndicationItem))]
    public List<IndicationItem> HiddenIndications { get; } = [];
    #endregion

    #region コンストラクタ

    /// <summary>
    /// 初期化
    /// </summary>
    public GraphSettingItem()
    {
    }
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="name">グラフ名。</param>
    public GraphSettingItem(string name)
    {
        Name = name;
    }
    #endregion

    #region メソッド

    /// <summary>
    /// クローンを作成して返す。
    /// </summary>
    /// <returns>クローン。</returns>
    public GraphSettingItem Clone()
    {
        return (GraphSettingItem)CloneableClone();
    }

    /// <summary>
    /// 文字列形式で返す。
    /// </summary>
    /// <returns>グラフ名。</returns>
    public override string ToString()
    {
        return Name;
    }
    #endregion

    #region IComparableの実装
    /// <summary>
    /// Arguments that are not a GraphSettingItem, including null, throw ArgumentException.
    /// </summary>
    public int CompareTo(object? obj)
    {
        if (obj is not GraphSettingItem)
            throw new ArgumentException("obj");

        return CompareTo((GraphSettingItem)obj);
    }
    #endregion

    #region IComparable<GraphSettingItem>の実装

    public int CompareTo(GraphSettingItem? other)
    {
        if (other == null)
            throw new ArgumentNullException("other");

        // Uses string.CompareTo, which is culture-sensitive, unlike the ordinal string.Equals in
        // Equals.
        return Name.CompareTo(other.Name);
    }
    #endregion

    #region IEquatable<GraphSettingItem>の実装

    public override bool Equals(object? obj)
    {
        var other = obj as GraphSettingItem;
        return other != null && Equals(other);
    }

    public bool Equals(GraphSettingItem? other)
    {
        if (other == null)
            return false;

        // Only Name counts, so items with different axes or series are equal when their names
        // match.
        return Name.Equals(other.Name);
    }
    public override int GetHashCode()
    {
        return Name.GetHashCode();
    }

    /// <summary>
    /// The operators route through Equals, so == compares names rather than references.
    /// </summary>
    public static bool operator ==(GraphSettingItem? x, GraphSettingItem? y)
    {
        if ((object?)x != null)
            return x.Equals(y);
        else //xがnullなら、yもnullのときだけ、trueを返す
            return ((object?)y == null);
    }

    public static bool operator !=(GraphSettingItem? x, GraphSettingItem? y)
    {
        return !(x == y);
    }
    #endregion

    #region ICloneable の実装

    /// <summary>
    /// クローンを作成する。
    /// </summary>
    /// <returns>オブジェクト。</returns>
    private object CloneableClone()
    {
        // Each axis, series and hidden indication is replaced by the result of its own Clone call
        // rather than shared by reference.
        var clone = new GraphSettingItem();
        clone.Name = Name;
        clone.LeftAxis = LeftAxis.Clone();
        clone.BottomAxis = BottomAxis.Clone();
        foreach (var val in Series)
        {
            clone.Series.Add(val.Clone());
        }

        foreach (var val in HiddenIndications)
        {
            clone.HiddenIndications.Add(val.Clone());
        }
        return clone;
    }
    object ICloneable.Clone() => CloneableClone();
    #endregion
}
