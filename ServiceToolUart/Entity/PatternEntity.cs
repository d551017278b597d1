/*
 * Holds one pattern: its kind, target, key, format text and group number, with nested Items and
 * ElseItems lists of further patterns. Value is parsed into a CompositeFormat on first read, and
 * the result is cached. Ordering uses Key alone. Equality compares every field except Group,
 * including both nested lists item by item. Clone copies the whole tree recursively through
 * PatternCollection.Clone.
 */
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
  /// <summary>
  /// ドキュメント上の要素値、または要素位置を設定するためのパターンを保持する手法を提供します。
  /// </summary>
  public sealed class PatternEntity : ICloneable, IComparable, IComparable<PatternEntity>, IEquatable<PatternEntity>
  {
    /// <summary>
    /// Filled on the first read of CompositeFormatFromValue; Clone does not copy it, so a clone
    /// parses its own Value when first asked.
    /// </summary>
    private CompositeFormat _compositeFormatFromValue;

    /// <summary>
    /// ドキュメント上の取り扱い方を取得、または設定します。
    /// </summary>
    public Pattern Pattern { get; set; } = 0;

    public string Target { get; set; } = string.Empty;

    public string Key { get; set; } = string.Empty;

    /// <summary>
    /// Pattern に対応する書式指定文字列を取得、または設定します。
    /// </summary>
    public string Value { get; set; } = string.Empty;

    /// <summary>
    /// 同一コレクション内におけるグループ番号を取得、または設定します。
    /// </summary>
    [DefaultValue(0)]
    public int Group { get; set; } = 0;

    /// <summary>
    /// 書式指定文字列を書式複合文字列に変換した結果を返します。
    /// </summary>
    public CompositeFormat CompositeFormatFromValue => _compositeFormatFromValue ??= CompositeFormat.Parse(Value);

    [XmlArrayItem(typeof(PatternEntity))]
    public PatternCollection Items { get; } = [];

    [XmlArrayItem(typeof(PatternEntity))]
    public PatternCollection ElseItems { get; } = [];

    public PatternEntity()
    {
    }

    public PatternEntity(string key)
    {
      Key = key;
    }

    /// <summary>
    /// 現在のインスタンスと同じ値を保持するインスタンスを作成して返します。
    /// </summary>
    /// <returns>現在のインスタンスのコピーです。</returns>
    public PatternEntity Clone() => (PatternEntity)CloneableClone();

    public int CompareTo(object obj)
    {
      if (obj is not PatternEntity entity)
        throw new ArgumentException("obj");

      return CompareTo(entity);
    }

    public int CompareTo(PatternEntity other)
    {
      ArgumentNullException.ThrowIfNull(other, nameof(other));

      // string.CompareTo compares by the current culture; entries with the same key sort as equal
      // whatever their other fields hold.
      return Key.CompareTo(other.Key);
    }

    public override bool Equals(object obj)
    {
      return (obj is PatternEntity entity) && Equals(entity);
    }

    /// <summary>
    /// 現在のインスタンスと同じ値かどうかを示す値を返します。
    /// </summary>
    /// <param name="other">現在のインスタンスと比較する <see cref="PatternEntity"/> インスタンスです。</param>
    /// <returns>値が同じである場合は true を返します。それ以外の場合は false を返します。</returns>
    public bool Equals(PatternEntity other)
    {
      // Group is not compared, so patterns differing only in group are equal; nested lists must
      // match in the same order, each pair compared through this same Equals.
      return other == null
        ? false
        : Pattern.Equals(other.Pattern)
          && Target.Equals(other.Target)
          && Key.Equals(other.Key)
          && Value.Equals(other.Value)
          && Items.SequenceEqual(other.Items)
          && ElseItems.SequenceEqual(other.ElseItems);
    }

    public override int GetHashCode()
    {
      // The nested lists add only their counts to the hash, which stays consistent with Equals
      // because equal lists have equal counts.
      return Pattern.GetHashCode()
        ^ Target.GetHashCode()
        ^ Key.GetHashCode()
        ^ Value.GetHashCode()
        ^ Items.Count.GetHashCode()
        ^ ElseItems.Count.GetHashCode();
    }

    public static bool operator ==(PatternEntity x, PatternEntity y)
    {
      return x is not null ? x.Equals(y) : y is null;
    }

    public static bool operator !=(PatternEntity x, PatternEntity y)
    {
      return !(x == y);
    }

    private object CloneableClone()
    {
      var result = new PatternEntity()
      {
        Pattern = Pattern,
        Target = Target,
        Key = Key,
        Value = Value,
        Group = Group,
      };

      // Clones of both nested lists go into the new entry's own get-only lists, so the nested
      // patterns are copied all the way down.
      result.Items.AddRange(Items.Clone());
      result.ElseItems.AddRange(ElseItems.Clone());

      return result;
    }

    object ICloneable.Clone() => CloneableClone();
  }
}
