/*
 * Pairs a horsepower value with its display text, both stored as XML attributes. It orders by
 * power then text, and equality and hashing use the same two values.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public class HorsepowerCombinationDetailItem : IComparable, IComparable<HorsepowerCombinationDetailItem>, IEquatable<HorsepowerCombinationDetailItem>
{
    /// <summary>
    /// 馬力を取得・設定。
    /// </summary>
    [XmlAttribute]
    public double Power { get; set; }

    /// <summary>
    /// 表示用の文字列を取得・設定。
    /// </summary>
    [XmlAttribute]
    public string Text { get; set; } = string.Empty;

    public HorsepowerCombinationDetailItem()
    {
    }

    /// <summary>
    /// Text defaults to an empty string, so an item can be built from a power alone.
    /// </summary>
    public HorsepowerCombinationDetailItem(double power, string text = "")
    {
        Power = power;
        Text = text;
    }

    #region IComparable の実装

    /// <summary>
    /// Arguments that are not a HorsepowerCombinationDetailItem, including null, throw
    /// ArgumentException.
    /// </summary>
    public int CompareTo(object? obj)
    {
        if (obj is not HorsepowerCombinationDetailItem)
            throw new ArgumentException("obj");

        return CompareTo((HorsepowerCombinationDetailItem)obj);
    }
    #endregion

    #region IComparable<HorsepowerCombinationDetailItem> の実装

    public int CompareTo(HorsepowerCombinationDetailItem? other)
    {
        if (other == null)
            throw new ArgumentNullException("other");

        // For example, 5.0 sorts before 8.0 whatever the text. Two items with power 5.0 fall back
        // to culture-sensitive Text comparison.
        var r = this.Power.CompareTo(other.Power);
        if (r == 0)
            r = this.Text.CompareTo(other.Text);

        return r;
    }
    #endregion

    #region IEquatable<HorsepowerCombinationDetailItem> の実装

    public override bool Equals(object? obj)
    {
        var other = obj as HorsepowerCombinationDetailItem;
        return (other != null) && Equals(other);
    }

    public bool Equals(HorsepowerCombinationDetailItem? other)
    {
        if (other == null)
            return false;

        return (this.Power.Equals(other.Power) && this.Text.Equals(other.Text));
    }

    public override int GetHashCode()
    {
        // XOR of both hashes, covering the same two fields that Equals uses.
        return (this.Power.GetHashCode() ^ this.Text.GetHashCode());
    }

    public static bool operator ==(HorsepowerCombinationDetailItem? x, HorsepowerCombinationDetailItem? y)
    {
        if ((object?)x != null)
            return x.Equals(y);
        else //xがnullなら、yもnullのときだけ、trueを返す
            return ((object?)y == null);
    }

    public static bool operator !=(HorsepowerCombinationDetailItem? x, HorsepowerCombinationDetailItem? y)
    {
        return !(x == y);
    }
    #endregion
}
