/*
 * Clone builds a new list holding a clone of each pattern entry, in the same order.
 */
namespace ServiceToolUart.Entity
{
  public sealed class PatternCollection : List<PatternEntity>, ICloneable
  {
    public new PatternCollection Clone() => (PatternCollection)CloneableClone();

    private object CloneableClone()
    {
      var result = new PatternCollection();
      foreach (var item in this)
        result.Add(item.Clone());
      return result;
    }

    object ICloneable.Clone() => CloneableClone();
  }
}
