/*
 * Builds a frozen lookup table from a translation collection, read either from plain XML or from
 * an encrypted file, and answers lookups with language and "Else" fallbacks. Load must run first.
 * It resets the table, adds each item under "translation key:item key", and rewrites numeric
 * values so they parse in the current culture. GetValue only reads the table.
 */
using System.Collections.Frozen;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Manager;

/// <summary>
/// キーと値からなる辞書を管理するクラス
/// </summary>
/// <remarks>
/// キーはtranslation.json、キー値はXML型式と共通化する
/// 
/// key:value
///   →translate_language(@Preference.Language):key
///   →translate:key
///   →translate_language(@Preference.Language):Else
///   →translate:Else
/// </remarks>
public class KeyValueManager
{
    /// <summary>
    /// Null until Load completes, and GetValue needs a loaded table.
    /// </summary>
    private FrozenDictionary<string, KeyValueEntity> _table;

    public void Load(string path)
    {
        // The table is cleared first, so a Load that throws does not leave the earlier table in
        // place.
        _table = null;

        TranslateCollection collection = null;
        if (path.IsKeyEnd(".xml"))
        {
            var serializer = new GenericXmlSerializer<TranslateCollection>();
            collection = serializer.ReadObject(path);
        }
        else
        {
            using var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            using var memoryStream = new MemoryStream();
            {
                var data = new byte[Convert.ToInt32(fileStream.Length - 1) + 1];
                fileStream.Read(data);
                var util = new RijndaelManager();
                util.Decrypt(memoryStream, data, "<decryption-key>");
                using var tempStream = new MemoryStream(memoryStream.ToArray());
                {
                    var serializer = new GenericXmlSerializer<TranslateCollection>();
                    collection = serializer.ReadObject(tempStream);
                }
            }
        }

        // A null result becomes an empty collection, which gives an empty table instead of an
        // error.
        if (collection == null)
        {
            collection = new TranslateCollection();
        }

        const System.Globalization.NumberStyles style = System.Globalization.NumberStyles.Float;
        var setRegionCulture = System.Globalization.CultureInfo.InvariantCulture;
        var setCurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
        var _keyList = new Dictionary<string, KeyValueEntity>();
        // Keys join the translation key and the item key with ":"; a repeated pair makes
        // Dictionary.Add throw, which stops the load.
        foreach (var translation in collection)
        {
            foreach (var entity in translation.Items)
            {
                // A value that parses as a number in the invariant culture but not in the current
                // culture is rewritten in current-culture form. For example, "1.5" fails Float
                // parsing in a culture that uses a comma decimal separator, so it is stored as
                // "1,5".
                if (double.TryParse(entity.Value, style, setRegionCulture, out var valueInvariant))
                {
                    // 数値に変換可能なとき
                    if (!double.TryParse(entity.Value, style, setCurrentCulture, out var valueCurrent))
                    {
                        //もし新しい表示系で変換できなかったらinvariantで数値変換して保存する。
                        entity.Value = valueInvariant.ToString();
                    }
                }

                // 名称
                _keyList.Add($"{translation.Key}:{entity.Key}", entity);
            }
        }

        // The table is frozen because it is only read after loading.
        _table = _keyList.ToFrozenDictionary();
    }

    /// <summary>
    /// Example: for translate "Unit", parameter "3" and language "en", the keys "Unit_en:3",
    /// "Unit:3", "Unit_en:Else" and "Unit:Else" are tried in that order, and if none exists the
    /// result is "Unit:3 not found".
    /// </summary>
    public string GetValue(string translate, string parameter)
    {
        // 言語指定
        if (_table.TryGetValue($"{translate}_{Preference.Language}:{parameter}", out var entity))
        {
            return entity.Value;
        }

        // 言語に関係なし
        var key = translate + ":" + parameter;
        if (_table.TryGetValue(key, out entity))
        {
            return entity.Value;
        }

        // 言語指定
        if (_table.TryGetValue(translate + "_" + Preference.Language + ":Else", out entity))
        {
            return entity.Value;
        }

        // 言語に関係なし
        if (_table.TryGetValue(translate + ":Else", out entity))
        {
            return entity.Value;
        }

        // 未発見
        return key + " not found";
    }
}
