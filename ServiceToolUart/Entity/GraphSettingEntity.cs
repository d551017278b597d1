/*
 * Groups the graph items for one UnitNo. Instances are ordered by UnitNo alone, which the
 * collection's sort and binary search rely on. Cloning copies every item.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// グラフ表示設定
/// </summary>
public sealed class GraphSettingEntity : ICloneable, IComparable, IComparable<GraphSettingEntity>, IEquatable<GraphSettingEntity>
{
    #region プロパティ

    /// <summary>
    /// 取得・設定UnityNo。
    /// </summary>
    public int UnitNo { get; set; }

    /// <summary>
    /// グラフ項目を取得・設定。
    /// </summary>
    [XmlArray]
    [XmlArrayItem("Item", typeof(GraphSettingItem))]
    public List<GraphSettingItem> Items { get; } = [];
    #endregion

    #region コンストラクタ

    /// <summary>
    /// 初期化
    /// </summary>
    public GraphSettingEntity() : this(0)
    {
    }
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="unitNo">UnitNo</param>
    public GraphSettingEntity(int unitNo)
    {
        this.UnitNo = unitNo;
    }
    #endregion

    /// <summary>
    /// 指定名のグラフ項目を返す。
    /// </summary>
    /// <param name="title">名称。</param>
    /// <returns>グラフ項目。nullの場合は見つからず。</returns>
    public GraphSettingItem? GetSettingItem(string title)
    {
        // Returns the first item whose Name matches title by ordinal comparison, or null when none
        // does.
        foreach (var val in Items)
        {
            if (string.Equals(title, val.Name))
            {
                return val;
            }
        }
        return null;
    }

    #region ICloneablen の実装
    public GraphSettingEntity Clone()
    {
        return (GraphSettingEntity)CloneableClone();
    }
    #endregion

    #region IComparableの実装
    /// <summary>
    /// Any argument that is not a GraphSettingEntity, including null, throws ArgumentException.
    /// </summary>
    public int CompareTo(object? obj)
    {
        if (obj is not GraphSettingEntity)
            throw new ArgumentException("obj");

        return CompareTo((GraphSettingEntity)obj);
    }
    #endregion

    #region IComparable<GraphSettingEntity>の実装

    /// <summary>
    /// Compares UnitNo only. Items are ignored, so two entities with the same UnitNo sort as equal.
    /// </summary>
    public int CompareTo(GraphSettingEntity? other)
    {
        if (other == null)
            throw new ArgumentNullException("other");

        return UnitNo.CompareTo(other.UnitNo);
    }
    #endregion

    #region IEquatable<GraphSettingEntity>の実装

    public override bool Equals(object? obj)
    {
        var other = obj as GraphSettingEntity;
        return other != null && Equals(other);
    }

    public bool Equals(GraphSettingEntity? other)
    {
        if (other == null)
            return false;

        return UnitNo.Equals(other.UnitNo) && Items.Equals(other.Items);
    }
    public override int GetHashCode()
    {
        return UnitNo.GetHashCode() ^ Items.GetHashCode();
    }

    public static bool operator ==(GraphSettingEntity? x, GraphSettingEntity? y)
    {
        if ((object?)x != null)
            return x.Equals(y);
        else //xがnullなら、yもnullのときだけ、trueを返す
            return ((object?)y == null);
    }

    public static bool operator !=(GraphSettingEntity? x, GraphSettingEntity? y)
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
        // A fresh entity receives the UnitNo and the result of each item's Clone, so the copy's
        // list holds no item reference from the source.
        var clone = new GraphSettingEntity();
        clone.UnitNo = UnitNo;
        foreach (var val in Items)
        {
            clone.Items.Add(val.Clone());
        }
        return clone;
    }
    object ICloneable.Clone() => CloneableClone();
    #endregion
}
