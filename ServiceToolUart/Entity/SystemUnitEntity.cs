/*
 * Describes one system unit by number, equipment type, use flag and group. Ordering uses a string
 * key, and equality compares number, type and use. The two rules use different fields: Group
 * affects neither, and Use affects equality but not order.
 */
using System.ComponentModel;

namespace ServiceToolUart.Entity;

public class SystemUnitEntity : System.ICloneable, System.IComparable<SystemUnitEntity>, System.IEquatable<SystemUnitEntity>
{
    /// <summary>
    /// Concatenates the enum's integer value and the number as text; type 2 with number 10 gives
    /// "210". Comparison is by string, so "210" sorts before "23".
    /// </summary>
    public string Key => System.Convert.ToInt32(Type) + No.ToString();
    public int No { get; set; }
    public EquipmentType Type { get; set; }
    public bool Use { get; set; }
    [DefaultValue(0)]
    public int Group { get; set; }

    public SystemUnitEntity()
    {
    }

    public SystemUnitEntity(int no, EquipmentType type)
    {
        No = no;
        Type = type;
    }

    public SystemUnitEntity(int no, EquipmentType type, bool use)
    {
        No = no;
        Type = type;
        Use = use;
    }

    public SystemUnitEntity Clone()
    {
        return (SystemUnitEntity)CloneableClone();
    }

    public int CompareTo(SystemUnitEntity? other)
    {
        if (other is null)
        {
            throw new System.ArgumentNullException(nameof(other));
        }

        return Key.CompareTo(other.Key);
    }

    public override bool Equals(object? obj)
    {
        return obj is SystemUnitEntity entity && Equals(entity);
    }

    public bool Equals(SystemUnitEntity? other)
    {
        if (other is null)
        {
            return false;
        }

        return No.Equals(other.No) && Type.Equals(other.Type) && Use.Equals(other.Use);
    }

    public override int GetHashCode()
    {
        // XORs the same three fields that Equals compares, so equal entities hash alike.
        return No.GetHashCode() ^ Type.GetHashCode() ^ Use.GetHashCode();
    }

    public static bool operator ==(SystemUnitEntity? x, SystemUnitEntity? y)
    {
        return x is not null ? x.Equals(y) : y is null;
    }

    public static bool operator !=(SystemUnitEntity? x, SystemUnitEntity? y)
    {
        return !(x == y);
    }

    private object CloneableClone()
    {
        // Group is copied through the initializer because no constructor takes it.
        return new SystemUnitEntity(No, Type, Use) { Group = Group };
    }

    object System.ICloneable.Clone()
    {
        return CloneableClone();
    }
}
