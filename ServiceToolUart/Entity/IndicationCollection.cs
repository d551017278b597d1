/*
 * Holds the loaded indication entities as a list and answers lookups over them. Whole entities are
 * found by Name or Section through frozen dictionaries built on first use. Single items and
 * filtered item lists are found by scanning each entity's Items. Section lookups feed GetItem and
 * the section overload of GetIndicationCollection, while the name search and the flattening
 * methods walk every entity in list order.
 */
using System.Collections.Frozen;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

[XmlInclude(typeof(IndicationEntity))]
public sealed class IndicationCollection : List<IndicationEntity>
{
    /// <summary>
    /// Both caches stay null until the first lookup that needs them and are then reused, so the
    /// list must be filled before GetEntityByName or GetEntityBySection is first called.
    /// </summary>
    private FrozenDictionary<string, IndicationEntity>? _searchByEntityName = null;
    private FrozenDictionary<string, IndicationEntity>? _searchByEntitySection = null;

    private FrozenDictionary<string, IndicationEntity> SearchDicByEntityName =>
        _searchByEntityName ??= this.ToFrozenDictionary(x => x.Name, x => x);

    private FrozenDictionary<string, IndicationEntity> SearchDicByEntitySection =>
        _searchByEntitySection ??= this.ToFrozenDictionary(x => x.Section, x => x);


    public IndicationEntity? GetEntityByName(string name) =>
        SearchDicByEntityName.TryGetValue(name, out var entity) ? entity : null;
    public IndicationEntity? GetEntityBySection(string section) =>
        SearchDicByEntitySection.TryGetValue(section, out var entity) ? entity : null;

    public IndicationItem? GetItem(IndicationGroup groupType, string section, int no)
    {
        if (GetEntityBySection(section) is not IndicationEntity entity)
        {
            return null;
        }
        foreach (var item in entity.Items)
        {
            // HasFlag needs every bit of groupType set in item.Group, so with the default
            // Diagram|Grid|Graph both Grid and Grid|Graph match; the first such item with the
            // given No wins.
            if (item.Group.HasFlag(groupType) && item.No == no)
            {
                return item;
            }
        }
        return null;
    }

    public IndicationItem? GetItemByName(string name)
    {
        // Linear search across every entity in list order; the first item whose Name is equal
        // wins, and null comes back when none does.
        foreach (IndicationEntity entry in this)
        {
            foreach (IndicationItem item in entry.Items)
            {
                if (item.Name == name)
                {
                    return item;
                }
            }
        }
        return null;
    }

    public List<IndicationItem> GetIndicationCollection(IndicationGroup groupType)
    {
        var temp = new List<IndicationItem>();
        foreach (IndicationEntity groups in this)
        {
            foreach (IndicationItem item in groups.Items)
            {
                if (item.Group.HasFlag(groupType))
                {
                    temp.Add(item);
                }
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns null when the section is unknown but an empty list when the section exists and no
    /// item carries the group, so callers can tell the two cases apart.
    /// </summary>
    public List<IndicationItem>? GetIndicationCollection(IndicationGroup groupType, string section)
    {
        var temp = new List<IndicationItem>();
        if (GetEntityBySection(section) is not IndicationEntity entity)
        {
            return null;
        }

        foreach (var item in entity.Items)
        {
            if (item.Group.HasFlag(groupType))
            {
                temp.Add(item);
            }
        }
        return temp;
    }

    public IList<IndicationItem> ToItemList()
    {
        var temp = new List<IndicationItem>();
        foreach (IndicationEntity entity in this)
        {
            foreach (IndicationItem item in entity.Items)
            {
                temp.Add(item);
            }
        }
        return temp;
    }
}
