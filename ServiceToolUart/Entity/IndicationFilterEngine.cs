/*
 * Selects the indication items that match a set of filter settings and returns renamed copies of
 * them. Each setting is tried against every item of every entity, so results come grouped in
 * setting order. An item that matches two settings appears twice, each time as its own clone, and
 * the originals are never renamed.
 */
using System.Xml.Serialization;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;
public sealed class IndicationFilterEngine
{
    public static IEnumerable<IndicationItem> Filter(IndicationCollection source, FilterSetting[] settings, int identificationNo = 0)
    {
        var temp = (from setting in settings
                    from entity in source
                    from item in entity.Items
                    where IsMatch(entity, item, setting, identificationNo)
                    select (Item: item.Clone(), setting)).ToList();

        foreach (var (Item, setting) in temp)
        {
            if (!string.IsNullOrEmpty(setting.ReplaceName))
            {
                Item.Name = setting.ReplaceName;
            }
        }

        return temp.Select(q => q.Item);
    }

    private static bool IsMatch(IndicationEntity entity, IndicationItem item, FilterSetting setting, int identificationNo)
    {
        if (entity.Section == setting.Section)
        {
            // Key is Title + "_" + Name, checked by regex or by exact equality; Section and Order
            // must match too before IsVisible has the final say.
            bool keySuccessed = setting.UseKeyRegex ? setting.RegexKey.IsMatch(item.Key) : item.Key == setting.Key;
            bool orderSuccessed = item.Order == setting.Order;

            if (keySuccessed && orderSuccessed)
            {
                return setting.IsVisible(identificationNo);
            }
        }
        return false;
    }
}
