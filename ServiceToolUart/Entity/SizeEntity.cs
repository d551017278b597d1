/*
 * Describes a size in millimetres with an optional inch label, both written as XML attributes. The
 * text form is the millimetre figure, followed by the inch label in brackets when one is set, so
 * 12.7 with "1/2" gives "12.7[1/2]". Ordering uses Millimeter alone, while equality also needs the
 * same Inch text.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
  public class SizeEntity : IComparable, IComparable<SizeEntity>, IEquatable<SizeEntity>
  {
    [XmlAttribute]
    public double Millimeter { get; set; }

    [XmlAttribute]
    public string Inch { get; set; } = string.Empty;

    public override string ToString()
    {
      // Both branches format Millimeter with the current culture, so the decimal separator follows
      // the running system.
      return string.IsNullOrEmpty(Inch) ? Millimeter.ToString() : $"{Millimeter}[{Inch}]";
    }

    public int CompareTo(object obj)
    {
      return obj is not SizeEntity entity
        ? throw new ArgumentException("obj")
        : CompareTo(entity);
    }

    public int CompareTo(SizeEntity other)
    {
      return other == null
        ? throw new ArgumentNullException("other")
        : Millimeter.CompareTo(other.Millimeter);
    }

    public override bool Equals(object obj)
    {
      return obj is SizeEntity entity && Equals(entity);
    }

    public bool Equals(SizeEntity other)
    {
      return other == null
        ? false
        : Millimeter.Equals(other.Millimeter)
          && Inch.Equals(other.Inch);
    }

    public override int GetHashCode()
    {
      return Millimeter.GetHashCode()
        ^ Inch.GetHashCode();
    }

    public static bool operator ==(SizeEntity x, SizeEntity y)
    {
      return x is not null ? x.Equals(y) : y is null;
    }

    public static bool operator !=(SizeEntity x, SizeEntity y)
    {
      return !(x == y);
    }
  }
}
