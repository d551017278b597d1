/*
 * Holds the column definitions and item records of IPDU data, both serialized as XML arrays. It
 * can produce a copy in which every column and item is cloned.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// IPDUデータを表すクラス
/// </summary>
public class IpduData : ICloneable
{
    /// <summary>
    /// カラム情報一覧を取得・設定。
    /// </summary>
    [XmlArray]
    [XmlArrayItem("Column", typeof(IpduColumn))]
    public IpduColumnCollection Columns { get; }

    /// <summary>
    /// IPDU情報一覧を取得・設定。
    /// </summary>
    [XmlArray]
    [XmlArrayItem("Item", typeof(IpduItem))]
    public IpduItemCollection Items { get; }

    /// <summary>
    /// 初期化
    /// </summary>
    public IpduData()
    {
        this.Columns = new IpduColumnCollection();
        this.Items = new IpduItemCollection();
    }

    /// <summary>
    /// クローンを作成して返す。
    /// </summary>
    /// <returns>クローン。</returns>
    public IpduData Clone()
    {
        // The new instance starts with the empty collections from its constructor, which are then
        // filled with clones. Adding or removing entries on the copy leaves the source lists
        // unchanged.
        var copy = new IpduData();

        foreach (var item in this.Columns)
        {
            copy.Columns.Add(item.Clone());
        }

        foreach (var item in this.Items)
        {
            copy.Items.Add(item.Clone());
        }

        return copy;
    }
    #region ICloneable の実装

    /// <summary>
    /// クローンを作成して返す。
    /// </summary>
    /// <returns>クローン。</returns>
    private object CloneableClone()
    {
        // Returns the same deep copy that the public Clone builds.
        return Clone();
    }
    object ICloneable.Clone() => CloneableClone();
    #endregion
}
