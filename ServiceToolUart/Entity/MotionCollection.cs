/*
 * Clone builds a new list holding a MotionEntity.Clone copy of each entry, in the same order.
 */
namespace ServiceToolUart.Entity
{
  public sealed class MotionCollection : List<MotionEntity>, ICloneable
  {
    public new MotionCollection Clone() => (MotionCollection)CloneableClone();

    private object CloneableClone()
    {
      var result = new MotionCollection();

      foreach (var item in this)
        result.Add(item.Clone());

      return result;
    }

    object ICloneable.Clone() => CloneableClone();
  }
}
