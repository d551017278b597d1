/*
 * Looks up refrigerant entries by capacity and unit. Each GetVolume overload returns the Volume of
 * the first entry, in list order, that meets all its criteria, or 0 when none does. GetCoefficient
 * works the same way but falls back to 1. Horsepower is matched by exact double equality, so 2.5
 * matches only an entry stored as exactly 2.5.
 */
namespace ServiceToolUart.Entity
{
  public class RefrigerantCollection : List<RefrigerantEntity>
  {
    public RefrigerantCollection GetCollectionOfUnit(PowerUnits horsepowerUnit)
    {
      var result = new RefrigerantCollection();

      foreach (var item in this)
      {
        if (item.HorsepowerUnit == horsepowerUnit)
          result.Add(item);
      }

      return result;
    }

    public double GetVolume(double horsepower, PowerUnits unit)
    {
      foreach (var item in this)
      {
        if (item.Horsepower == horsepower
          && item.HorsepowerUnit == unit)
        {
          return item.Volume;
        }
      }

      return 0;
    }

    public double GetVolume(double horsepower, PowerUnits unit, int count)
    {
      foreach (var item in this)
      {
        // Count is matched against the number of items in Combination, so a count of 2 picks only
        // entries whose Combination holds two values.
        if (item.Horsepower == horsepower
          && item.HorsepowerUnit == unit
          && item.Combination.Count == count)
        {
          return item.Volume;
        }
      }

      return 0;
    }

    public double GetVolume(string type, double horsepower, PowerUnits unit, bool isSingle)
    {
      foreach (var item in this)
      {
        // string.Equals on two strings compares ordinally and treats two nulls as equal.
        if (string.Equals(item.Type, type)
          && item.Horsepower == horsepower
          && item.HorsepowerUnit == unit
          && item.IsSingle == isSingle)
        {
          return item.Volume;
        }
      }

      return 0;
    }

    public double GetCoefficient(double horsepower, PowerUnits unit, int count)
    {
      foreach (var item in this)
      {
        if (item.Horsepower == horsepower
          && item.HorsepowerUnit == unit
          && item.Combination.Count == count)
        {
          return item.Coefficient;
        }
      }

      return 1;
    }
  }
}
