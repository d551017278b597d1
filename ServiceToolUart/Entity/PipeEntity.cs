/*
 * Describes a pipe by size, standard text and refrigerant amount with its unit, and displays as
 * the size followed by the standard in parentheses. Ordering compares Size alone, while equality
 * needs all four properties to match.
 */
namespace ServiceToolUart.Entity
{
  public class PipeEntity : IComparable, IComparable<PipeEntity>, IEquatable<PipeEntity>
  {
    public SizeEntity Size { get; set; }

    public string Standard { get; set; }

    public double Refrigerant { get; set; }

    public GravityUnits RefrigerantUnit { get; set; }

    public override string ToString()
    {
      return $"{Size}({Standard})";
    }

    public int CompareTo(object obj)
    {
      // Anything but a PipeEntity, null included, throws ArgumentException.
      return obj is not PipeEntity entity
        ? throw new ArgumentException("obj")
        : CompareTo(entity);
    }

    public int CompareTo(PipeEntity other)
    {
      // Sizes compare through SizeEntity.CompareTo, by millimetres only, so pipes of equal
      // diameter sort as equal.
      return other == null
        ? throw new ArgumentNullException("other")
        : Size.CompareTo(other.Size);
    }

    public override bool Equals(object obj)
    {
      return obj is PipeEntity entity && Equals(entity);
    }

    public bool Equals(PipeEntity other)
    {
      return other == null
        ? false
        : Size.Equals(other.Size)
          && Standard.Equals(other.Standard)
          && Refrigerant.Equals(other.Refrigerant)
          && RefrigerantUnit.Equals(other.RefrigerantUnit);
    }

    public override int GetHashCode()
    {
      return Size.GetHashCode()
        ^ Standard.GetHashCode()
        ^ Refrigerant.GetHashCode()
        ^ RefrigerantUnit.GetHashCode();
    }

    public static bool operator ==(PipeEntity x, PipeEntity y)
    {
      return x is not null ? x.Equals(y) : y is null;
    }

    public static bool operator !=(PipeEntity x, PipeEntity y)
    {
      return !(x == y);
    }
  }
}
