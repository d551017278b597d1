/*
 * Describes one data filter entry. It is matched by section and key, optionally as a regular
 * expression, and shown under a replacement name in a given order. It can be limited to listed
 * identification numbers. It is stored as XML attributes and an array, and is ordered, compared,
 * hashed and copied by those settings.
 */
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// データフィルター設定
/// </summary>
public sealed class FilterSetting : ICloneable, IComparable, IComparable<FilterSetting>, IEquatable<FilterSetting>
{
    /// <summary>
    /// Cache for RegexKey. Once it is set, it is reused even if Key or UseKeyRegex change later.
    /// </summary>
    public Regex? _regexKey;

    #region コンストラクタ

    /// <summary>
    /// 初期化
    /// </summary>
    public FilterSetting()
    {
        this.Section = string.Empty;
        this.Key = string.Empty;
        this.ReplaceName = string.Empty;
    }
    #endregion

    /// <summary>
    /// 取得・設定セクション名。
    /// </summary>
    [XmlAttribute]
    public string Section { get; set; }

    /// <summary>
    /// 取得・設定キー名。
    /// </summary>
    [XmlAttribute]
    public string Key { get; set; }

    /// <summary>
    /// 取得・設定表示順。
    /// </summary>
    [XmlAttribute]
    public int Order { get; set; }

    /// <summary>
    /// 取得・設定置換名。
    /// </summary>
    [XmlAttribute]
    public string ReplaceName { get; set; }

    /// <summary>
    /// 取得・設定キーでの正規表現使用要否。
    /// </summary>
    [XmlAttribute]
    public bool UseKeyRegex { get; set; }

    /// <summary>
    /// 取得・設定機番。
    /// </summary>
    [XmlArray]
    [XmlArrayItem("IdentificationNo", typeof(int))]
    public int[] IdentificationNos { get; set; } = Array.Empty<int>();

    /// <summary>
    /// キーの正規表現
    /// </summary>
    public Regex RegexKey => this._regexKey ?? (this._regexKey = this.UseKeyRegex ? new Regex(Key, RegexOptions.Compiled) : this._regexKey);

    /// <summary>
    /// Visible when the caller passes 0, when no numbers are listed, or when the number is listed.
    /// With {3, 5}, 5 is visible and 4 is not.
    /// </summary>
    public bool IsVisible(int identificationNo)
    {
        return identificationNo == 0 || IdentificationNos.Length == 0 || IdentificationNos.Contains(identificationNo);
    }

    #region IComparable の実装

    /// <summary>
    /// A null or non-FilterSetting argument becomes null and reaches the ArgumentNullException in
    /// the typed overload.
    /// </summary>
    public int CompareTo(object? obj)
    {
        return CompareTo(obj as FilterSetting);
    }
    #endregion

    #region IComparable<FilterSetting> の実装

    /// <summary>
    /// Orders ordinally by Section, then Key, then Order. ReplaceName, UseKeyRegex and the numbers
    /// are ignored here, though Equals uses them.
    /// </summary>
    public int CompareTo(FilterSetting? other)
    {
        if (other == null)
            throw new ArgumentNullException("other");

        var r = string.CompareOrdinal(Section, other.Section);
        if (r == 0)
        {
            r = string.CompareOrdinal(Key, other.Key);
            if (r == 0)
                r = Order.CompareTo(other.Order);
        }
        return r;
    }
    #endregion

    #region IEquatable<FilterSetting> の実装

    public override bool Equals(object? obj)
    {
        return Equals(obj as FilterSetting);
    }

    public bool Equals(FilterSetting? other)
    {
        if (other == null)
            return false;

        return Section == other.Section
            && Key == other.Key
            && Order == other.Order
            && ReplaceName == other.ReplaceName
            && UseKeyRegex == other.UseKeyRegex
            && IdentificationNos.SequenceEqual(other.IdentificationNos);
    }

    /// <summary>
    /// Folds the numbers as h * 31 + n starting from 17, so the array contributes by its content,
    /// in line with the SequenceEqual in Equals.
    /// </summary>
    public override int GetHashCode()
    {
        return 31
            ^ Section.GetHashCode()
            ^ Key.GetHashCode()
            ^ Order.GetHashCode()
            ^ ReplaceName.GetHashCode()
            ^ UseKeyRegex.GetHashCode()
            ^ IdentificationNos.Aggregate(17, (h, n) => unchecked(h * 31 + n));
    }
    #endregion

    #region ICloneable の実装

    /// <summary>
    /// The clone receives the same IdentificationNos array reference, so changing an element
    /// through one instance shows in the other. The regex cache is not carried over.
    /// </summary>
    public FilterSetting Clone()
    {
        return new FilterSetting
        {
            Section = this.Section,
            Key = this.Key,
            Order = this.Order,
            ReplaceName = this.ReplaceName,
            UseKeyRegex = this.UseKeyRegex,
            IdentificationNos = this.IdentificationNos,
        };
    }

    object ICloneable.Clone()
    {
        return this.Clone();
    }
    #endregion
}
