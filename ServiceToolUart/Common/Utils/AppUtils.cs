/*
 * Finds the application's install folder and per-user folders, reads settings from appConfig.json
 * beside the executable, and builds version and OS description strings. Paths start from the entry
 * assembly's location, falling back to the assembly holding this code. The document, local-data
 * and temp folders nest under a fixed company segment and the assembly's product name, and are
 * created on first request. Settings are re-read from disk on every lookup, so file edits are seen
 * without a restart. The temp folder name is picked once per process and cached, so
 * GetTempDirectory and ClearTempDirectory always act on the same folder.
 */
using System.Globalization;
using System.Reflection;
using System.IO;
using Microsoft.Extensions.Configuration;
using Microsoft.Win32;

namespace ServiceToolUart.Common.Utils;

/// <summary>
/// アプリケーションユーティリティ
/// </summary>
public class AppUtils
{
    /// <summary>
    /// Random folder name, created on first access by Path.GetRandomFileName and kept for the life
    /// of the process, so repeated temp-path calls agree.
    /// </summary>
    private static string? _personalTemporaryFolder = null;

    /// <summary>テンポラリフォルダ</summary>
    public static string PersonalTemporaryFolder => _personalTemporaryFolder ??= Path.GetRandomFileName();

    /// <summary>
    /// EXE配置パスを取得
    /// </summary>
    /// <returns>EXE配置パスを返します。</returns>
    public static string GetAppPath() => Path.GetDirectoryName(GetAvailableAssembly().Location);

    /// <summary>
    /// EXE配置パス配下のパスを取得
    /// </summary>
    /// <param name="paths">パス配列</param>
    /// <returns>EXE配置パスに指定のPATH配列を結合して返します。</returns>
    public static string GetAppFilePath(params string[] paths)
    {
        string mypath = GetAppPath();
        // The app folder goes first, so relative segments nest under it. Path.Combine drops
        // earlier parts when a later segment is rooted. Example: ("data", "a.csv") gives
        // "<app>\data\a.csv".
        string[] arrays = [mypath, .. paths];
        return Path.Combine(arrays);
    }

    /// <summary>
    /// 指定のキー値を返す
    /// </summary>
    /// <param name="key">返されるキー値</param>
    /// <returns>取得した環境変数の値</returns>
    public static string GetAppSetting(String key)
    {
        // The section indexer yields null for a missing key; the null-forgiving operator only
        // silences the warning, so callers can still receive null.
        return GetAppSettings()[key]!;
    }

    /// <summary>
    /// 「appConfig.json」ファイルから「AppSettings」を取得
    /// </summary>
    /// <returns>取得したAppSettingsループのキー/値ペアを返します。</returns>
    public static IConfigurationSection GetAppSettings()
    {
        // Builds a new configuration each call. AddJsonFile without the optional flag makes Build
        // throw if appConfig.json is absent from the app folder.
        IConfigurationRoot configRoot = new ConfigurationBuilder()
            .SetBasePath(GetAppPath())
            .AddJsonFile("appConfig.json")
            .Build();
        return configRoot.GetSection("AppSettings");
    }

    /// <summary>
    /// 「appConfig.json」ファイルから「指定パス」を取得
    /// </summary>
    /// <param name="key">返されるキー値</param>
    /// <returns>キー値と組み合われたEXE配置パスを返します。</returns>
    public static string GetAppSettingPath(string key)
    {
        // A relative setting is resolved against the app folder; a rooted setting replaces it
        // entirely.
        return Path.Combine(GetAppPath(), GetAppSetting(key));
    }

    /// <summary>
    /// MainからImplicitlyUsedの設定がされてるため、プログラム実行中の呼び出しアセンブリを取得する
    /// </summary>
    /// <returns>プログラム実行中の呼び出しアセンブリ情報を返します。</returns>
    public static Assembly GetAvailableAssembly()
    {
        // GetEntryAssembly can be null when the process was not started from a managed executable.
        // In that case the assembly containing this class is used.
        return GetEntryAssembly() ?? GetExecutingAssembly();
    }

    /// <summary>
    /// 実行中のアセンブリ参照で現在のアプリケーションを取得
    /// </summary>
    /// <returns>現在のアプリケーションからアセンブリ参照とバージョン情報を返します。</returns>
    public static Assembly GetExecutingAssembly()
    {
        return Assembly.GetExecutingAssembly();
    }

    /// <summary>
    /// 実行可能アプリケーションのアセンブリ参照を取得
    /// </summary>
    /// <returns>アセンブリ情報を返します。</returns>
    public static Assembly? GetEntryAssembly()
    {
        return Assembly.GetEntryAssembly();
    }

    /// <summary>
    /// アセンブリタイトルを取得
    /// </summary>
    /// <returns>アセンブリタイトルを返します</returns>
    public static string GetAssemblyTitle()
    {
        AssemblyTitleAttribute assemblyTitleAttribute = GetCustomAttribute<AssemblyTitleAttribute>();
        // A missing attribute gives an empty string rather than null, as do the other attribute
        // readers below.
        return assemblyTitleAttribute == null ? string.Empty : assemblyTitleAttribute.Title;
    }

    /// <summary>
    /// アセンブリ企業名を取得
    /// </summary>
    /// <returns>アセンブリ企業名を返します</returns>
    public static string GetCompanyName()
    {
        // Fixed literal rather than an assembly attribute. It is used as the middle folder segment
        // for the document and local-data paths.
        return "CALSANOR HVAC Service Tools";
    }

    /// <summary>
    /// アセンブリ製品名を取得
    /// </summary>
    /// <returns>アセンブリ製品名を返します</returns>
    public static string GetProductName()
    {
        var assemblyProductName = GetCustomAttribute<AssemblyProductAttribute>();
        return assemblyProductName == null ? string.Empty : assemblyProductName.Product;
    }

    /// <summary>
    /// アセンブリバージョンを取得
    /// </summary>
    /// <returns>アセンブリバージョンを返します</returns>
    public static string GetFileVersion()
    {
        var assemblyVersion = GetCustomAttribute<AssemblyFileVersionAttribute>();
        return assemblyVersion == null ? string.Empty : assemblyVersion.Version;
    }

    /// <summary>
    /// アセンブリ著作権情報を取得
    /// </summary>
    /// <returns>アセンブリ著作権情報を返します</returns>
    public static string GetCopyright()
    {
        var Copyright = GetCustomAttribute<AssemblyCopyrightAttribute>();
        return Copyright == null ? string.Empty : Copyright.Copyright;
    }

    /// <summary>
    /// ドキュメントフォルダパスを取得
    /// </summary>
    /// <returns>CJCフォルダの位置をユーザードキュメントフォルダにしてProductNameフォルダ</returns>
    public static string GetAppDocumentPath()
    {
        // Resolves to MyDocuments\<company>\<product>. When the product attribute is absent, the
        // product segment is empty and the path stops at the company folder.
        string docPath = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                        GetCompanyName(),
                        GetProductName());

        // CreateDirectory also creates any missing parent folders, so the company folder needs no
        // separate step.
        if (Directory.Exists(docPath) == false)
        {
            Directory.CreateDirectory(docPath);
        }

        return docPath;
    }

    /// <summary>
    /// データフォルダパス
    /// </summary>
    /// <returns>CJCフォルダの位置をユーザーローカルデータフォルダにして、ProductNameフォルダ</returns>
    public static string GetAppLocalDataPath()
    {
        // Same layout as the document path but rooted at the per-user local application data
        // folder. The update setup file and the temp folders are placed under it.
        string localDataPath = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        GetCompanyName(),
                        GetProductName());

        if (Directory.Exists(localDataPath) == false)
        {
            Directory.CreateDirectory(localDataPath);
        }

        return localDataPath;
    }

    /// <summary>
    /// アップデート用セットアップファイルのパス
    /// </summary>
    /// <returns>ユーザーローカルデータフォルダのsetup.exe。終了時に消去されるテンポラリフォルダには置かない。</returns>
    public static string GetAppUpdateSetupPath() => Path.Combine(GetAppLocalDataPath(), "setup.exe");

    /// <summary>
    /// テンポラリフォルダパス
    /// </summary>
    /// <returns></returns>
    public static string GetTempDirectory()
    {
        // Each process gets its own subfolder under temp, named by the cached random name, so
        // concurrent runs do not share temporary files.
        string tempPath = Path.Combine(GetAppLocalDataPath(), "temp", PersonalTemporaryFolder);

        if (Directory.Exists(tempPath) == false)
        {
            Directory.CreateDirectory(tempPath);
        }

        return tempPath;
    }

    /// <summary>
    /// テンポラリフォルダを消去
    /// </summary>
    public static void ClearTempDirectory()
    {
        // bool.TryParse accepts "true" or "false" in any letter case. A missing key passes null,
        // which fails to parse.
        var parsed = bool.TryParse(AppUtils.GetAppSetting("ExecuteClearTemporary"), out var ret);

        // Deletion is skipped only when the setting parses to false. A missing or unparsable value
        // deletes, as does true.
        if ((parsed == false) || (ret == true))
        {
            // GetTempDirectory creates the folder if needed, so the recursive delete always has a
            // target. A later call recreates a folder with the same cached name.
            Directory.Delete(AppUtils.GetTempDirectory(), true);
        }
    }

    /// <summary>
    /// アプリケーションバージョン情報を取得する
    /// </summary>
    /// <returns>バージョン情報および国・製品名を""で括って返す</returns>
    public static string GetInfomationSoftware()
    {
        try
        {
            // The version comes from the assembly holding this class, while the product name comes
            // from the entry assembly. Example output: "Ver.1.2.3.4 [Country:X / Product:Y]". Any
            // exception collapses the result to "Unknown".
            var assmNames = Assembly.GetExecutingAssembly();
            return $"Ver.{assmNames?.GetName()?.Version} " +
                $"[Country:{Preference.Country} / " +
                $"Product:{AppUtils.GetProductName()}]";
        }
        catch (Exception)
        {
            return "Unknown";
        }
    }

    /// <summary>
    /// OS、カルチャー・UIカルチャー情報を取得する
    /// </summary>
    /// <returns>OS・カルチャー・UIカルチャー情報をを""で括って返す</returns>
    public static string GetInfomationOS()
    {
        try
        {
            // OS情報リターン ＋ リージョン情報（カルチャ・UIカルチャ）
            return $"{OsInformation()} " +
                $"[{CultureInfo.CurrentCulture} / UI:{CultureInfo.CurrentUICulture}]";
        }
        catch (Exception)
        {
            return "Unknown";
        }
    }

    /// <summary>
    /// アセンブリ情報カスタム属性から情報を取得
    /// </summary>
    /// <typeparam name="T">アセンブリカスタム属性型</typeparam>
    /// <returns>アセンブリ情報カスタム属性から情報を取得</returns>
    private static T? GetCustomAttribute<T>() where T : System.Attribute
    {
        // Looks up the attribute on the entry assembly when available; null when the attribute is
        // absent.
        return (T?)System.Attribute.GetCustomAttribute(GetAvailableAssembly(), typeof(T));
    }

    /// <summary>
    /// OS情報をレジストリから取得する
    /// </summary>
    /// <returns>OS情報</returns>
    private static string OsInformation()
    {
        try
        {
            var regBase = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";

            // Example: "ProductName(DisplayVersion) Ver.Major.Minor.Build.UBR". The parenthesised
            // part is omitted when DisplayVersion is blank. A missing value leaves its slot empty,
            // for example "Ver..", instead of failing.
            return $"{GetRegistryValue(regBase, "ProductName")}" +
                $"{(string.IsNullOrWhiteSpace(GetRegistryValue(regBase, "DisplayVersion")) ? string.Empty : "(" + GetRegistryValue(regBase, "DisplayVersion") + ")")} " +
                $"Ver.{GetRegistryValue(regBase, "CurrentMajorVersionNumber")}." +
                $"{GetRegistryValue(regBase, "CurrentMinorVersionNumber")}." +
                $"{GetRegistryValue(regBase, "CurrentBuildNumber")}." +
                $"{GetRegistryValue(regBase, "UBR")}";
        }
        catch (Exception)
        {
            // Any registry failure falls back to the runtime's own OS version string.
            return $"{Environment.OSVersion}";
        }
    }

    /// <summary>
    /// レジストリから値を取得する
    /// </summary>
    /// <param name="keyname">キー名の指定</param>
    /// <param name="valuename">バリュー名の指定</param>
    /// <returns>バリュー名から取得した値を文字列で返す</returns>
    private static string GetRegistryValue(string keyname, string valuename)
    {
        // Registry.GetValue returns null when the key is missing and the given default "" when the
        // value is missing; both end up as an empty string. Numeric values such as the DWORD
        // version numbers become decimal text.
        return Registry.GetValue(keyname, valuename, "")?.ToString() ?? string.Empty;
    }
}
