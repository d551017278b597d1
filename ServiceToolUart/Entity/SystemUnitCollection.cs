
/*
 * Holds system units sorted by their string key and inserts or updates them by equipment type. For
 * LocalPreparation, units are matched by number within the type. For any other type, AddSystemUnit
 * reuses the first existing entry of that type and overwrites its number and flag. Lookups sort
 * the list first, then binary-search it with a probe entity.
 */
namespace ServiceToolUart.Entity;

public sealed class SystemUnitCollection : System.Collections.Generic.List<SystemUnitEntity>, System.ICloneable
{
    public void AddSystemUnit(int no, EquipmentType type)
    {
        AddSystemUnit(no, type, false);
    }

    public void AddSystemUnit(int no, EquipmentType type, bool use)
    {
        if (type == EquipmentType.LocalPreparation)
        {
            // GetSystemUnit runs on the filtered copy, but the copy holds the same entity
            // references, so the edits below change the entity stored in this list.
            var systemUnit = GetSystemUnitCollection(type).GetSystemUnit(no, type);
            if (systemUnit is null)
            {
                Add(new SystemUnitEntity(no, type, use));
            }
            else
            {
                systemUnit.No = no;
                systemUnit.Type = type;
                systemUnit.Use = use;
            }
        }
        else
        {
            var collection = GetSystemUnitCollection(type);
            if (collection.Count == 0)
            {
                Add(new SystemUnitEntity(no, type, use));
            }
            else
            {
                // Finds the first entry of this type in the full list and renumbers it. For
                // example, an existing entry numbered 1 becomes 3 when the method is called with
                // no 3.
                var systemUnit = GetSystemUnit(collection[0].No, collection[0].Type);
                systemUnit!.No = no;
                systemUnit.Type = type;
                systemUnit.Use = use;
            }
        }

        // The edits above can change No and therefore the key, and re-sorting keeps the
        // BinarySearch in GetSystemUnit valid.
        Sort();
    }

    public SystemUnitCollection GetSystemUnitCollection(EquipmentType type)
    {
        var collection = new SystemUnitCollection();
        foreach (var v in this)
        {
            if (v.Type == type)
            {
                collection.Add(v);
            }
        }
        return collection;
    }

    public SystemUnitEntity? GetSystemUnit(int no, EquipmentType type)
    {
        // No and Type can be set from outside, so the order may be stale, and BinarySearch needs a
        // sorted list.
        Sort();

        var systemUnit = new SystemUnitEntity(no, type);
        // BinarySearch compares only keys through CompareTo, so Use and Group on the probe play no
        // part.
        var index = BinarySearch(systemUnit);
        if (index < 0)
        {
            return null;
        }
        return this[index];
    }

    public SystemUnitCollection Clone()
    {
        return (SystemUnitCollection)CloneableClone();
    }

    /// <summary>
    /// Makes a deep copy because each entity is cloned, so edits to the clone's units do not reach
    /// this collection.
    /// </summary>
    private object CloneableClone()
    {
        var clone = new SystemUnitCollection();
        foreach (var v in this)
        {
            clone.Add(v.Clone());
        }
        return clone;

    }

    object System.ICloneable.Clone()
    {
        return CloneableClone();
    }
}
