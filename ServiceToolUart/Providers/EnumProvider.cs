/*
 * Builds localized combo-box item lists for enum types, pairing each enum value with text looked
 * up by a key made from a prefix, the enum type name and the value name. The typed helpers drop
 * the None value unless asked to keep it.
 */
using System.Collections.Generic;
using System.Linq;
using FastEnumUtility;
using ServiceToolUart.Extensions;
using ServiceToolUart.Properties;

namespace ServiceToolUart.Providers
{
    public static class EnumProvider
    {
        /// <summary>
        /// enum項目を作成する
        /// </summary>
        public static IEnumerable<KeyValuePair<T, string>> CreateComboItems<T>(string KeyBase = "EnumItem") where T : struct, System.Enum
        {
            var enumType = typeof(T);

            // Each key has the form prefix_Type_Value, so Interval.None with the default prefix
            // looks up EnumItem_Interval_None. The sequence is lazy and is only evaluated when
            // enumerated.
            return FastEnumUtility.FastEnum.GetValues<T>().OfType<T>().Select(x => KeyValuePair.Create(x, L10n.Localize($"{KeyBase}_{enumType.Name}_{x.FastToString()}")));
        }

        /// <summary>
        /// Interval項目を取得する
        /// </summary>
        public static KeyValuePair<Interval, string>[] IntervalComboItems(bool hasNone = false, string KeyBase = "EnumItem")
        {
            var query = CreateComboItems<Interval>(KeyBase);

            // With hasNone false, Interval.None is filtered out; with true, every value is
            // returned.
            return (!hasNone) ? query.Where(x => x.Key != Interval.None).ToArray() : query.ToArray();
        }

        /// <summary>
        /// Cycle項目を取得する
        /// </summary>
        public static KeyValuePair<Cycle, string>[] CycleComboItems(bool hasNone = false, string KeyBase = "EnumItem")
        {
            var query = CreateComboItems<Cycle>(KeyBase);

            return (!hasNone) ? query.Where(x => x.Key != Cycle.None).ToArray() : query.ToArray();
        }

        /// <summary>
        /// SplitSetting項目を取得する
        /// </summary>
        public static KeyValuePair<SplitSetting, string>[] SplitSettingComboItems(bool hasNone = false, string KeyBase = "EnumItem")
        {
            var query = CreateComboItems<SplitSetting>(KeyBase);

            return (!hasNone) ? query.Where(x => x.Key != SplitSetting.None).ToArray() : query.ToArray();
        }
    }
}
