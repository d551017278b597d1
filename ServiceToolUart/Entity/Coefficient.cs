/*
 * Maps an input value to a refrigerant-amount correction factor by range lookup. Each entry covers
 * the half-open interval from Minimum up to but excluding Maximum. The list returns the first
 * entry, in its stored order, whose interval holds the value, and falls back to a factor of 1 when
 * none does.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// 冷媒量補正係数クラスを定義します。
/// </summary>
public class CoefficientCollection : List<CoefficientEntity>
{
    /// <summary>
    /// 指定した値から冷媒量補正係数クラスを取得します。
    /// </summary>
    /// <param name="original">指定値。</param>
    /// <returns>冷媒量補正係数クラス。</returns>
    public CoefficientEntity? GetEntity(double original)
    {
        // Linear scan in list order, so overlapping ranges resolve to the earliest entry; with
        // [0,10) and [10,20), an input of 10 picks the second entry because 10 is excluded from
        // the first.
        foreach (var item in this)
            if (item.Minimum <= original && original < item.Maximum)
                return item;

        return null;
    }

    public double GetValue(double original)
    {
        var value = GetEntity(original);

        // When no range matches, the result is 1, which leaves a value unchanged when it is
        // multiplied.
        return value is null ? 1 : value.Value;
    }
}

/// <summary>
/// 冷媒量補正係数のクラスを定義します。
/// </summary>
public class CoefficientEntity : IComparable, IComparable<CoefficientEntity>, IEquatable<CoefficientEntity>
{
    /// <summary>
    /// 補正係数値を取得・設定します。
    /// </summary>
    [XmlAttribute] public double Value { get; set; }

    /// <summary>
    /// 補正係数値の下限値を取得・設定します。
    /// </summary>
    [XmlAttribute] public double Minimum { get; set; } = int.MinValue;

    /// <summary>
    /// 補正係数値の上限値を取得・設定します。
    /// </summary>
    [XmlAttribute] public double Maximum { get; set; } = int.MaxValue;

    public int CompareTo(object? obj)
    {
        if (obj is not CoefficientEntity) throw new ArgumentException(nameof(obj));

        return CompareTo((CoefficientEntity)obj);
    }

    public int CompareTo(CoefficientEntity? other)
    {
        if (other is null) throw new ArgumentNullException(nameof(other));

        // Orders by Minimum and breaks ties by Maximum; Value plays no part in ordering, though
        // Equals does check it.
        var ret = Minimum.CompareTo(other.Minimum);
        if (ret == 0) ret = Maximum.CompareTo(other.Maximum);

        return ret;
    }

    public override bool Equals(object? obj)
    {
        return obj is CoefficientEntity other && Equals(other);
    }

    public bool Equals(CoefficientEntity? other)
    {
        if (other is null) return false;

        return Minimum.Equals(other.Minimum) & Maximum.Equals(other.Maximum) & Value.Equals(other.Value);
    }

    public override int GetHashCode()
    {
        return Minimum.GetHashCode() ^ Maximum.GetHashCode() ^ Value.GetHashCode();
    }

    #region operator

    public static bool operator ==(CoefficientEntity? x, CoefficientEntity? y)
    {
        return x is null ? y is null : x.Equals(y);
    }

    public static bool operator !=(CoefficientEntity x, CoefficientEntity y)
    {
        return !(x == y);
    }

    #endregion
}
