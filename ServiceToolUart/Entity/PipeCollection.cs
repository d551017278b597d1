/*
 * Can return a new list of the pipes whose refrigerant unit equals the given one.
 */
namespace ServiceToolUart.Entity
{
  public class PipeCollection : List<PipeEntity>
  {
    public PipeCollection GetCollectionOfRefrigerantUnit(GravityUnits refrigerantUnit)
    {
      var result = new PipeCollection();

      foreach (var item in this)
      {
        if (item.RefrigerantUnit == refrigerantUnit)
          result.Add(item);
      }

      return result;
    }
  }
}
