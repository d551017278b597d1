/*
 * Builds paths to localized resource files by inserting a country or language code as a folder
 * between the directory and the file name. GetLocalizedPath resolves an app-setting key to a path
 * under the application folder. It can fall back to the unlocalized path when the localized file
 * is missing.
 */
using System;
using System.IO;

namespace ServiceToolUart.Common.Utils {
    /// <summary>
    /// ローカライズ関連のユーティリティメソッドを集めたクラスです。
    /// </summary>
    public class LocalizeUtil {

        /// <summary>
        /// 指定されたキーと現在のプリファレンスからローカライズパスを取得して返す。
        /// </summary>
        /// <param name="key">AppSettings.Settings のキー</param>
        /// <param name="checkExist">ファイルが存在するかどうか確認して、ファイルが存在しない場合はベースのパスを返す</param>
        /// <returns>変換後のパス</returns>
        public static string GetLocalizedPath(string key, bool checkExist = false) {
            if(key == null) {
                throw new ArgumentNullException(nameof(key));
            }

            var basePath = AppUtils.GetAppSetting(key);
            if(basePath == null) {
                throw new ArgumentException("設定が見つかりませんでした。key: " + key, nameof(key));
            }

            // A relative setting is placed under the application folder. If the setting is already
            // absolute, Path.Combine returns it unchanged.
            var fullPath = Path.Combine(AppUtils.GetAppPath(), basePath);

            // Without checkExist, the localized path is returned even when no such file exists.
            if(checkExist) {
                if(!System.IO.File.Exists(ConvertToLocalizePath(fullPath))) {
                    return fullPath;
                }
            }

            return ConvertToLocalizePath(fullPath);
        }

        public static string ConvertToLocalizePath(string basePath) {
            return ConvertToLocalizePath(basePath, Preference.Country);
        }

        public static string ConvertToLanguagePath(string basePath) {
            return ConvertToLocalizePath(basePath, Preference.Language);
        }

        public static string ConvertToLocalizePath(string basePath, string languageCode) {
            if(string.IsNullOrEmpty(basePath)) {
                throw new ArgumentException("変換元のファイルパスが指定されていません。", nameof(basePath));
            }

            // An empty code means no localization, so the path is returned as it is.
            if(string.IsNullOrEmpty(languageCode)) {
                return basePath;
            }

            // For example, C:\App\Help\manual.pdf with code en becomes C:\App\Help\en\manual.pdf.
            return Path.Combine(
                Path.GetDirectoryName(basePath),  // dir
                languageCode,                     // language
                Path.GetFileName(basePath)        // file-name
            );
        }
    }
}
