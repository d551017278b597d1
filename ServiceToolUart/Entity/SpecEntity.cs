/*
 * Describes a spec: model names joined by Separator for display, a refrigerant amount with its
 * unit, and an optional coefficient. Ordering uses Refrigerant alone. Equality needs the same
 * model names in the same order, plus the same separator, amount and unit, and leaves Coefficient
 * out.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
  public class SpecEntity : IComparable, IComparable<SpecEntity>, IEquatable<SpecEntity>
  {
    [XmlArrayItem("Model", typeof(string))]
    public List<string> Models { get; } = [];

    public string Separator { get; set; }

    public string JoinName { get { return string.Join(Separator, Models.ToArray()); } }

    public double Refrigerant { get; set; }

    public GravityUnits RefrigerantUnit { get; set; }

    public double? Coefficient { get; set; }

    /// <summary>
    /// Empty when there is no coefficient; otherwise one or two decimals, so 1.5 shows as "1.5" and
    /// 1.256 as "1.26".
    /// </summary>
    public string CoefficientText => Coefficient.HasValue ? Coefficient.Value.ToString("0.0#") : string.Empty;

    public int CompareTo(object obj)
    {
      return obj is not SpecEntity entity
        ? throw new ArgumentException("obj")
        : CompareTo(entity);
    }

    public int CompareTo(SpecEntity other)
    {
      return other == null
        ? throw new ArgumentNullException("other")
        : Refrigerant.CompareTo(other.Refrigerant);
    }

    public override bool Equals(object obj)
    {
      return obj is SpecEntity entity && Equals(entity);
    }

    public bool Equals(SpecEntity other)
    {
      return other == null
        ? false
        : Models.SequenceEqual(other.Models)
          && Separator.Equals(other.Separator)
          && Refrigerant.Equals(other.Refrigerant)
          && RefrigerantUnit.Equals(other.RefrigerantUnit);      
    }

    public override int GetHashCode()
    {
      // Models are folded in order as h * 31 plus each name's hash, with a null name counting as
      // 0, so the hash follows order just as SequenceEqual does.
      return Models.Aggregate(0, (h, m) => h * 31 + (m?.GetHashCode() ?? 0))
        ^ Separator.GetHashCode()
        ^ Refrigerant.GetHashCode()
        ^ RefrigerantUnit.GetHashCode();
    }

    public static bool operator ==(SpecEntity x, SpecEntity y)
    {
      return x is not null ? x.Equals(y) : y is null;
    }

    public static bool operator !=(SpecEntity x, SpecEntity y)
    {
      return !(x == y);
    }
  }
}
