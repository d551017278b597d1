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
    /// Two lists are equal when they hold the same items the same number of times, in any order.
    /// </summary>
    public bool Equals(SpecCollection other)
    {
      return other != null
        ? Count == other.Count && this.All(item => this.Count(x => x == item) == other.Count(x => x == item))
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
