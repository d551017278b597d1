/*
 * Holds a series name with an order number and a section text, and displays as the name. Sorting
 * uses Order first and Section only when the orders match. Equality and the hash use Order, Name
 * and Section. Clone builds a new instance through the three-argument constructor.
 */
namespace ServiceToolUart.Entity
{
  /// <summary>
  /// 機器の系列設定を保持する手法を提供します。
  /// </summary>
  public class SeriesSetting : ICloneable, IComparable<SeriesSetting>, IEquatable<SeriesSetting>
  {
    public string Name { get; set; } = string.Empty;

    public int Order { get; set; } = 0;

    public string Section { get; set; } = string.Empty;

    public SeriesSetting()
    {
    }

    public SeriesSetting(string name, int order)
    {
      Name = name;
      Order = order;
    }

    public SeriesSetting(string name, int order, string section)
    {
      Name = name;
      Order = order;
      Section = section;
    }

    /// <summary>
    /// 現在のオブジェクトと同じ値を保持するオブジェクトを作成して返します。
    /// </summary>
    /// <returns>現在のオブジェクトのコピーです。</returns>
    public SeriesSetting Clone() => (SeriesSetting)CloneableClone();

    public override string ToString() => Name;

    public int CompareTo(SeriesSetting other)
    {
      if (other == null)
        throw new ArgumentNullException(nameof(other));

      // Orders 1 and 2 decide at once; two entries with order 1 fall back to the culture-sensitive
      // string.CompareTo on Section, and Name never affects the order.
      return !Order.Equals(other.Order)
        ? Order.CompareTo(other.Order)
        : Section.CompareTo(other.Section);
    }

    public override bool Equals(object obj) => obj is SeriesSetting entity && Equals(entity);

    public bool Equals(SeriesSetting other) =>
      other == null
      ? false
      : Order.Equals(other.Order) && Name.Equals(other.Name) && Section.Equals(other.Section);

    public override int GetHashCode() => Order.GetHashCode() ^ Name.GetHashCode() ^ Section.GetHashCode();

    /// <summary>
    /// ReferenceEquals does the null checks, so this operator is not entered again.
    /// </summary>
    public static bool operator ==(SeriesSetting x, SeriesSetting y) => !ReferenceEquals(x, null) ? x.Equals(y) : ReferenceEquals(y, null);

    public static bool operator !=(SeriesSetting x, SeriesSetting y) => !(x == y);

    private object CloneableClone() => new SeriesSetting(Name, Order, Section);

    object ICloneable.Clone() => CloneableClone();
  }
}
