/*
 * Holds one display text for the calculation quick-entry, tagged with a CalculateFormulaTextType
 * that is written as an XML attribute. Instances sort by Type alone but compare equal only when
 * both Type and Text match, and the == and != operators go through Equals.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// 計算書かんたん入力テキストクラスを定義します。
/// </summary>
public class CalculateFormulaTextEntity : IComparable, IComparable<CalculateFormulaTextEntity>, IEquatable<CalculateFormulaTextEntity>
{
    /// <summary>
    /// 表示位置を取得・設定します。
    /// </summary>
    [XmlAttribute] public CalculateFormulaTextType Type { get; set; }

    /// <summary>
    /// 表示テキストを取得・設定します。
    /// </summary>
    public string Text { get; set; } = null!;

    public int CompareTo(object? obj)
    {
        // The non-generic comparison accepts only this type; any other object, including null,
        // raises ArgumentException.
        if (obj is not CalculateFormulaTextEntity) throw new ArgumentException(nameof(obj));

        return CompareTo((CalculateFormulaTextEntity)obj);
    }

    public int CompareTo(CalculateFormulaTextEntity? other)
    {
        if (other is null) throw new ArgumentNullException(nameof(other));

        // Ordering looks only at Type, so two entries with the same Type but different Text sort
        // as ties while still being unequal.
        return Type.CompareTo(other.Type);
    }

    public override bool Equals(object? obj)
    {
        if (obj is not CalculateFormulaTextEntity) return false;
        
        return Equals((CalculateFormulaTextEntity)obj);
    }

    public bool Equals(CalculateFormulaTextEntity? other)
    {
        if (other is null) return false;
        
        return Type.Equals(other.Type) & Text.Equals(other.Text);
    }

    public override int GetHashCode()
    {
        return Type.GetHashCode() ^ Text.GetHashCode();
    }

    #region operator

    public static bool operator ==(CalculateFormulaTextEntity? x, CalculateFormulaTextEntity? y)
    {
        // Two nulls are equal, a null left side against a non-null right side is unequal, and
        // otherwise the typed Equals decides.
        return x is null ? y is null : x.Equals(y);
    }

    public static bool operator !=(CalculateFormulaTextEntity? x, CalculateFormulaTextEntity? y)
    {
        return !(x == y);
    }

    #endregion
}
