/*
 * Loads a transfer input setting from XML together with its companion language file and merges the
 * two. Read reads both files and appends the language file's outdoor and indoor items to the base
 * lists. It then replaces item names and editor item contents with the translated values found by
 * key, and finally appends the language entries themselves.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using System.Linq;

namespace ServiceToolUart.Manager;

/// <summary>
/// 伝送入力設定ファイルの読み取り管理
/// </summary>
public class TransferInputSettingManager
{
    /// <summary>
    /// ファイルを指定して読み取り
    /// </summary>
    /// <param name="filePath">ソースファイルパス</param>
    /// <returns></returns>
    /// <remarks>
    /// 言語データを結合せずに読み取りを行う。
    /// </remarks>
    private TransferInputSetting ReadInputSetting(string filePath)
    {
        // Deserializes the file as it stands, with no language merging.
        return new GenericXmlSerializer<TransferInputSetting>().ReadObject(filePath);
    }

    /// <summary>
    /// ベースファイルパスより、自動で読み取るパスに変換
    /// </summary>
    /// <param name="baseFilePath">ベースファイルパス</param>
    /// <returns></returns>
    /// <remarks>
    /// Language情報を持ったファイルを読み取るため、
    /// 読み取りパスの変換とファイル読み込みを行う。
    /// 
    /// 例:
    ///  - Function.xml   の場合、Function.language.xml を読む
    ///  - Version.xml    の場合、Version.language.xml を読む
    ///  - SWRT-A001A.xml の場合、SWRT-A001A.language.xml を読む
    /// </remarks>
    private TransferInputSetting ReadLanguageData(string baseFilePath)
    {
        //ローカライズファイルパスを生成し、入力設定を読む
        string localizeFilePath = LocalizeUtil.ConvertToLocalizePath(System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(baseFilePath),
            System.IO.Path.GetFileNameWithoutExtension(baseFilePath) + ".language" + System.IO.Path.GetExtension(baseFilePath)
        ));


        // The ".language" name is built first and then passed through
        // LocalizeUtil.ConvertToLocalizePath, whose result is the path actually read.
        return this.ReadInputSetting(localizeFilePath);
    }

    /// <summary>
    /// XMLファイルより、入力パターンをロードして返します。
    /// </summary>
    /// <param name="filePath">ソースファイルパス</param>
    /// <returns>入力パターン設定</returns>
    /// <remarks>
    /// インジケータの名称を言語設定に対応させるためのローカライズ処理が入っているため
    /// 読み取りAPIはこちらを使用する。
    /// </remarks>
    public TransferInputSetting Read(string filePath)
    {
        //入力設定
        TransferInputSetting setting = this.ReadInputSetting(filePath);
        //言語データ
        TransferInputSetting data = this.ReadLanguageData(filePath);
        // Language-file items are appended before the translation loop, so they are translated as
        // well.
        setting.Outdoors.AddRange(data.Outdoors);
        setting.Indoors.AddRange(data.Indoors);

        //インジケータ名の言語更新
        foreach (TransferInputItem targetItem in setting.Outdoors.Concat(setting.Indoors))
        {
            // A name with no matching key keeps its original text.
            KeyValueEntity languageItem = data.Languages.GetKeyValueEntity(targetItem.Name);

            if (languageItem != null)
            {
                targetItem.Name = languageItem.Value;
            }

            foreach (ResourceItem editorItem in targetItem.Editors.SelectMany(editor => editor.Items))
            {
                // Editor item contents are looked up by their string form; a match replaces
                // Content with the translated string.
                KeyValueEntity editorLanguageItem = data.Languages.GetKeyValueEntity(editorItem.Content.ToString());
                if (editorLanguageItem != null)
                {
                    editorItem.Content = editorLanguageItem.Value;
                }
            }
        }

        //言語設定の追加
        setting.Languages.AddRange(data.Languages);

        // The returned object is the base setting with the items and language entries merged into
        // it.
        return setting;
    }
}
