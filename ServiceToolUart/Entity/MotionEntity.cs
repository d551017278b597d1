/*
 * Represents one motion entry: a Motion value with a key, a value string, and image and design
 * lists that XML serialization writes as typed array items. Ordering compares only Motion.
 * Equality compares Motion, Key, Value and both lists through their own Equals, so two entries can
 * compare as 0 and still be unequal. Cloning copies the scalar properties and fills the new
 * entry's own lists from clones of the source lists.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
  public sealed class MotionEntity : ICloneable, IComparable, IComparable<MotionEntity>, IEquatable<MotionEntity>
  {
    public Motion Motion { get; set; }

    [DefaultValue("")]
    public string Key { get; set; } = string.Empty;

    [DefaultValue("")]
    public string Value { get; set; } = string.Empty;

    [XmlArrayItem(typeof(ImageEntity))]
    public ImageCollection Images { get; } = [];

    [XmlArrayItem(typeof(DesignEntity))]
    public DesignCollection Designs { get; } = [];

    /// <summary>
    /// 他のモーションと共通に表示するイメージ領域に対する画像配置順を返します。
    /// </summary>
    /// <returns>イメージ領域に対する画像配置順です。</returns>
    public OrderRange GetOrderRange()
    {
      // With no images the range is (-1, -1) rather than the int extremes the loop starts from.
      if (Images.Count == 0)
        return new OrderRange(-1, -1);

      var min = int.MaxValue;
      var max = int.MinValue;

      // Finds the smallest and largest Order in one pass; for orders 3, 1 and 5 the result is (1,
      // 5).
      foreach (var image in Images)
      {
        if (min > image.Order)
          min = image.Order;

        if (max < image.Order)
          max = image.Order;
      }

      return new OrderRange(min, max);
    }

    public MotionEntity Clone() => (MotionEntity)CloneableClone();

    public int CompareTo(object obj) => CompareTo((MotionEntity)obj);

    public int CompareTo(MotionEntity other)
    {
      ArgumentNullException.ThrowIfNull(other, nameof(other));

      return Motion.CompareTo(other.Motion);
    }

    public override bool Equals(object obj) => obj is not MotionEntity ? false : Equals((MotionEntity)obj);

    public bool Equals(MotionEntity other) =>
      other == null
        ? false
        : Motion.Equals(other.Motion) && Key.Equals(other.Key) && Value.Equals(other.Value) && Images.Equals(other.Images) && Designs.Equals(other.Designs);

    public override int GetHashCode() => Motion.GetHashCode() ^ Key.GetHashCode() ^ Value.GetHashCode() ^ Images.GetHashCode() ^ Designs.GetHashCode();

    /// <summary>
    /// Null checks here use pattern matching, so they do not call these operators again.
    /// </summary>
    public static bool operator ==(MotionEntity x, MotionEntity y) => x is not null ? x.Equals(y) : y is null;

    public static bool operator !=(MotionEntity x, MotionEntity y) => !(x == y);

    private object CloneableClone()
    {
      var result = new MotionEntity()
      {
        Motion = Motion,
        Key = Key,
        Value = Value
      };

      // The lists are get-only, so the copy is filled through AddRange on the lists the new entry
      // already owns.
      result.Images.AddRange(Images.Clone());
      result.Designs.AddRange(Designs.Clone());

      return result;
    }

    object ICloneable.Clone() => CloneableClone();
  }
}
