/*
 * Reads the model selection collection from XML, by default from the app setting path
 * "SelectModel" converted to the current language path.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Manager;

/// <summary>
/// 機種選定マネージャ
/// </summary>
public class SelectModelManager
{
    /// <summary>
    /// 機種選定情報を読み込む
    /// </summary>
    public SelectModelCollection Read()
    {
        var path = AppUtils.GetAppSettingPath("SelectModel");
        var localizedPath = LocalizeUtil.ConvertToLanguagePath(path);
        return this.Read(localizedPath);
    }

    public SelectModelCollection Read(string path)
    {
        var loader = new GenericXmlSerializer<SelectModelCollection>();
        var models = loader.ReadObject(path);
        // A null result becomes an ApplicationException, so this method does not return null.
        if (models == null)
        {
            throw new ApplicationException();
        }

        return models;
    }
}
