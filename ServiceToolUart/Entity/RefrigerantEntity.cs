/*
 * Describes one refrigerant record: a type and capacity with its unit, the capacities in its
 * combination, whether it is single, and its volume, volume unit, coefficient and group. All but
 * the two combination lists are written as XML attributes. Ordering compares Type first and uses
 * Horsepower only to break ties, while equality and the hash cover every property.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
  public class RefrigerantEntity : IComparable, IComparable<RefrigerantEntity>, IEquatable<RefrigerantEntity>
  {
    [XmlAttribute]
    public string Type { get; set; } = string.Empty;

    [XmlAttribute]
    public double Horsepower { get; set; }

    [XmlAttribute]
    public PowerUnits HorsepowerUnit { get; set; }

    /// <summary>
    /// Each combination value is serialized as a "Horsepower" element holding a double.
    /// </summary>
    [XmlArrayItem("Horsepower", typeof(Double))]
    public HorsepowerCombination Combination { get; } = [];

    [XmlArrayItem("Horsepower", typeof(HorsepowerCombinationDetailItem))]
    public HorsepowerCombinationDetail CombinationDetail { get; } = [];

    [XmlAttribute]
    public bool IsSingle { get; set; }

    [XmlAttribute]
    public double Volume { get; set; }

    [XmlAttribute]
    public GravityUnits VolumeUnit { get; set; }

    [XmlAttribute]
    public double Coefficient { get; set; }

    [XmlAttribute]
    [DefaultValue(0)]
    public int Group { get; set; }

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to create entries while reading.
    /// </summary>
    public RefrigerantEntity()
    {
    }

    public RefrigerantEntity(string type, double horsepower)
    {
      Type = type;
      Horsepower = horsepower;
    }

    public int CompareTo(object obj)
    {
      return obj is not RefrigerantEntity entity
        ? throw new ArgumentException("obj")
        : CompareTo(entity);
    }

    public int CompareTo(RefrigerantEntity other)
    {
      if (other == null)
        throw new ArgumentNullException("other");

      // Type compares with the culture-sensitive string.CompareTo; within the same type, 2.0 sorts
      // before 3.0 by Horsepower.
      var result = Type.CompareTo(other.Type);
      if (result == 0)
        result = Horsepower.CompareTo(other.Horsepower);

      return result;
    }

    public override bool Equals(object obj)
    {
      return obj is RefrigerantEntity entity && Equals(entity);
    }

    public bool Equals(RefrigerantEntity other)
    {
      // The two combination lists are compared through their own Equals, and Volume and
      // Coefficient by exact double equality.
      return other == null
        ? false
        : Type.Equals(other.Type)
          && Horsepower.Equals(other.Horsepower)
          && HorsepowerUnit.Equals(other.HorsepowerUnit)
          && Combination.Equals(other.Combination)
          && CombinationDetail.Equals(other.CombinationDetail)
          && IsSingle.Equals(other.IsSingle)
          && Volume.Equals(other.Volume)
          && VolumeUnit.Equals(other.VolumeUnit)
          && Coefficient.Equals(other.Coefficient)
          && Group.Equals(other.Group);
    }

    public override int GetHashCode()
    {
      return Type.GetHashCode()
        ^ Horsepower.GetHashCode()
        ^ HorsepowerUnit.GetHashCode()
        ^ Combination.GetHashCode()
        ^ CombinationDetail.GetHashCode()
        ^ IsSingle.GetHashCode()
        ^ Volume.GetHashCode()
        ^ VolumeUnit.GetHashCode()
        ^ Coefficient.GetHashCode()
        ^ Group.GetHashCode();
    }

    public static bool operator ==(RefrigerantEntity x, RefrigerantEntity y)
    {
      return x is not null ? x.Equals(y) : y is null;
    }

    public static bool operator !=(RefrigerantEntity x, RefrigerantEntity y)
    {
      return !(x == y);
    }
  }
}
