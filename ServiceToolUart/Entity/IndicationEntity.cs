/*
 * Groups a named, sectioned list of indication items and offers group-filtered lookups over them.
 * It also expands items that carry inflate settings in place, makes deep clones, and orders and
 * compares entities by their fields.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public sealed class IndicationEntity : ICloneable, IComparable<IndicationEntity>, IEquatable<IndicationEntity>
{
    /// <summary>
    /// Items has no setter, so every caller fills and reads the single _items list rather than
    /// replacing it.
    /// </summary>
    [XmlArrayItem(typeof(IndicationItem))]
    public List<IndicationItem> Items => _items;
    public string Name { get; set; } = string.Empty;
    public string Section { get; set; } = string.Empty;

    private readonly List<IndicationItem> _items = new List<IndicationItem>();

    public IndicationItem? GetIndication(IndicationGroup group, int no)
    {
        foreach (IndicationItem item in Items)
        {
            // An item matches when its Group contains every bit of the requested group and its No
            // is equal; the first match in list order is returned, else null.
            if ((item.Group & group) == group && item.No == no)
            {
                return item;
            }
        }
        return null;
    }

    public List<IndicationItem> GetIndicationCollection(IndicationGroup group)
    {
        var temp = new List<IndicationItem>();
        foreach (IndicationItem item in Items)
        {
            if ((item.Group & group) == group)
            {
                temp.Add(item);
            }
        }
        return temp;
    }

    public void Inflate()
    {
        // ToArray runs the lazy SelectMany over Items before the clear; clearing first would leave
        // nothing to expand, and changing the list mid-enumeration would throw. Items that cannot
        // inflate pass through as themselves.
        var infaltedItems = Items.SelectMany(item => item.GetInflatedItems()).ToArray();
        _items.Clear();
        _items.AddRange(infaltedItems);
    }

    public override string ToString() => Name;

    public IndicationEntity Clone()
    {
        return (IndicationEntity)CloneableClone();
    }

    public int CompareTo(IndicationEntity? other)
    {
        ArgumentNullException.ThrowIfNull(other, nameof(other));
        // Orders entities by Name alone, using the string's culture-sensitive comparison; a null
        // argument throws ArgumentNullException.
        return Name.CompareTo(other.Name);
    }

    public override bool Equals(object? obj)
    {
        return obj is IndicationEntity member && Equals(member);
    }

    public bool Equals(IndicationEntity? other)
    {
        if (other is null)
        {
            return false;
        }
        return Name.Equals(other.Name) & Section.Equals(other.Section) & Items.Equals(other.Items);
    }

    public override int GetHashCode()
    {
        return Name.GetHashCode() ^ Section.GetHashCode() ^ Items.GetHashCode();
    }

    public static bool operator ==(IndicationEntity? x, IndicationEntity? y)
    {
        if (x is not null)
        {
            return x.Equals(y);
        }

        return y is null;
    }

    public static bool operator !=(IndicationEntity? x, IndicationEntity? y)
    {
        return !(x == y);
    }

    private object CloneableClone()
    {
        // Items are cloned one by one, so the copy shares no IndicationItem instances with the
        // source entity.
        var model = new IndicationEntity
        {
            Name = Name,
            Section = Section,
        };

        foreach (var item in _items)
        {
            model.Items.Add(item.Clone());
        }

        return model;
    }

    object ICloneable.Clone() => CloneableClone();
}
