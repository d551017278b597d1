/*
 * Loads layout entities from XML on the first lookup and then serves them by key from a dictionary
 * cached in the instance.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Manager;

public class LayoutManager
{
    private Dictionary<string, LayoutEntity> _table;

    /// <summary>
    /// ファイル情報と分類情報から行幅を取得
    /// </summary>
    public LayoutEntity? GetLayout(string? key,string filePath = null, bool inflating = true)
    {
        // A null key throws before any file is loaded.
        if(key == null)
        {
            throw new ArgumentNullException(nameof(key));
        }
        // Only the first call loads the file; later calls ignore filePath and inflating.
        if (_table == null)
        {
            LoadLayoutFile(filePath,inflating);
        }

        // An unknown key returns null.
        _table.TryGetValue(key, out var entity);
        return entity;
    }

    /// <summary>
    /// レイアウトXMLファイルを読み込む
    /// </summary>
    private void LoadLayoutFile(string? filePath,bool inflating)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            // Without a path, the app setting path "Layout" is used in its localized form.
            filePath = LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppSettingPath("Layout"));
        }

        var serializer = new GenericXmlSerializer<LayoutCollection>();
        var layoutCollection = serializer.ReadObject(filePath);
        if (inflating)
        {
            // シリアライズで無視したプロパティを膨らませる
            layoutCollection.ForEach(entity => entity.Inflate());
        }
        _table = new Dictionary<string, LayoutEntity>();
        foreach(var item in layoutCollection)
        {
            // A duplicate Key makes Add throw.
            _table.Add(item.Key, item);
        }
    }
}
