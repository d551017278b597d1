/*
 * One indoor refrigerant table row, serialized with each property as an XML attribute. Equality is
 * by value over all six properties.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// RAS-10-30.pdf ((4)温度検出素子の抵抗、室内ユニット冷媒器)用
/// </summary>
public sealed class IndoorRefrigerantEntity : IEquatable<IndoorRefrigerantEntity>
{
    #region プロパティ
    /// <summary>
    /// 形式を取得・設定。
    /// </summary>
    [XmlAttribute]
    public int Kind { get; set; }

    /// <summary>
    /// 等級を取得・設定。
    /// </summary>
    [XmlAttribute]
    public int Rank { get; set; }

    /// <summary>
    /// コードを取得・設定。
    /// </summary>
    [XmlAttribute]
    public double Code { get; set; }

    /// <summary>
    /// 内容量の単位を取得・設定。
    /// </summary>
    [XmlAttribute]
    public GravityUnits VolumeUnit { get; set; }

    /// <summary>
    /// 内容量を取得・設定。
    /// </summary>
    [XmlAttribute]
    public double Volume { get; set; }

    /// <summary>
    /// 区分を取得・設定。
    /// </summary>
    [XmlAttribute]
    public int Category { get; set; }
    #endregion

    #region IEquatable の実装

    public override bool Equals(object? obj)
    {
        // Any argument that is not an entity, including null, becomes null and yields false.
        return Equals(obj as IndoorRefrigerantEntity);
    }

    public bool Equals(IndoorRefrigerantEntity? other)
    {
        if (other == null)
            return false;

        // All six properties must match. Code and Volume use double.Equals, so NaN equals NaN
        // here.
        return Kind.Equals(other.Kind)
            && Rank.Equals(other.Rank)
            && Code.Equals(other.Code)
            && VolumeUnit.Equals(other.VolumeUnit)
            && Volume.Equals(other.Volume)
            && Category.Equals(other.Category);
    }

    public override int GetHashCode()
    {
        // Seeded with 31 and XORed with every property hash, covering the same fields as Equals.
        return 31
            ^ Kind.GetHashCode()
            ^ Rank.GetHashCode()
            ^ Code.GetHashCode()
            ^ VolumeUnit.GetHashCode()
            ^ Volume.GetHashCode()
            ^ Category.GetHashCode();
    }
    #endregion
}
