namespace ServiceToolUart.Entity
{
  public class SpecCollection : List<SpecEntity>, IEquatable<SpecCollection>
  {
    public SpecCollection GetCollectionOfRefrigerantUnit(GravityUnits refrigerantUnit)
    {
      var result = new SpecCollection();

      foreach (var item in this)
      {
        if (item.RefrigerantUnit == refrigerantUnit)
          result.Add(item);
      }

      return result;
    }

    public override bool Equals(object obj)
    {
      return obj is SpecCollection entity && Equals(entity);
    }

    /// <summary>
    /// Equality is judged by hash only; two lists with equal XOR hashes, or the same items in any
    /// order, count as equal.
    /// </summary>
    public bool Equals(SpecCollection other)
    {
      return other != null
        ? GetHashCode().Equals(other.GetHashCode())
        : false;
    }

    public override int GetHashCode()
    {
      // An empty list hashes to 0, and a pair of equal items cancels out.
      var result = 0;

      foreach (var item in this)
        result ^= item.GetHashCode();

      return result;
    }
  }
}
