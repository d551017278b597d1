using System.Collections.Frozen;
using System.Text;

namespace ServiceToolUart.Entity;

/// <summary>
/// フォーマットの一覧
/// </summary>
public sealed class FormatCollection : List<FormatEntity>
{
    /// <summary>
    /// Built on the first lookup from the items present then. Items added or removed later are not
    /// seen. Two items with the same Key make the build throw.
    /// </summary>
    private FrozenDictionary<string, FormatEntity>? _searchDic;

    private FrozenDictionary<string, FormatEntity> SearchDictionary => _searchDic ??= this.ToFrozenDictionary(x => x.Key, x => x);

    /// <summary>
    /// エリアごとのフォーマット情報を取得
    /// </summary>
    /// <param name="area"></param>
    public FormatEntity? GetFormat(FormatArea area)
    {
        return GetFormat(area, null);
    }

    /// <summary>
    /// エリアごとのフォーマット情報を取得
    /// </summary>
    /// <param name="area"></param>
    /// <param name="column"></param>
    public FormatEntity? GetFormat(FormatArea area, string? column)
    {
        // Builds the key the same way the stored entries do. A null or empty column becomes "-1",
        // so GetFormat(area) finds an entry stored without a Column.
        var findKey = new FormatEntity(area, column).Key;

        FormatEntity val;
        if (!SearchDictionary.TryGetValue(findKey, out val)) {
            return null;
        }

        return val;
    }

    /// <summary>
    /// エリアごとのフォーマット情報を取得
    /// </summary>
    /// <param name="area"></param>
    public string GetFormatValue(FormatArea area)
    {
        return GetFormatValue(area, null);
    }

    /// <summary>
    /// エリアごとのフォーマット情報を取得
    /// </summary>
    /// <param name="area"></param>
    /// <param name="column"></param>
    public string GetFormatValue(FormatArea area, string? column)
    {
        var format = GetFormat(area, column);
        // A missing entry gives an empty string, never null.
        return format == null ? string.Empty : format.Value;
    }

    /// <summary>
    /// エリアごとのフォーマット情報を取得
    /// </summary>
    /// <param name="area"></param>
    public CompositeFormat? GetCompositeFormatFromValue(FormatArea area)
    {
        return GetCompositeFormatFromValue(area, null);
    }

    /// <summary>
    /// エリアごとのフォーマット情報を取得
    /// </summary>
    /// <param name="area"></param>
    /// <param name="column"></param>
    public CompositeFormat? GetCompositeFormatFromValue(FormatArea area, string? column)
    {
        var format = GetFormat(area, column);
        // Null when no entry matches. Otherwise the entry's parsed format, which throws
        // FormatException if its Value is not a valid composite format string.
        return format == null ? null : format.CompositeFormatFromValue;
    }
}
