using ServiceToolUart.Common.Utils;

namespace ServiceToolUart.Extensions;

public static partial class StringExtensions
{
    /// <summary>
    /// ファイルパスを現在のプリファレンスのローカライズパスに変換します。
    /// </summary>
    /// <param name="basePath">変換元のファイルパス</param>
    /// <returns>変換後のパス</returns>
    public static string ConvertToLocalizePath(this string basePath) => LocalizeUtil.ConvertToLocalizePath(basePath);
}
