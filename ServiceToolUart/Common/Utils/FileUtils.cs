/*
 * Builds file paths that do not yet exist by probing File.Exists with a growing counter. It also
 * packs a path list into one space-separated string, quoting paths that contain spaces, and splits
 * such a string back into paths. It can also derive a next file name by incrementing the part of a
 * name up to its last digit. Paths are joined with backslashes. None of these methods create the
 * file they name, so a returned name is known to be free only at the moment it was checked.
 */
using System.Xml.Serialization;
using ServiceToolUart.Common;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Common.Utils;

/// <summary>
/// ファイルに対するIOを提供するクラスです。
/// </summary>
public class FileUtils
{
    /// <summary>
    /// 書き込み莫のファイル名を取得します。（拡張子はDATです）
    /// </summary>
    /// <param name="folder">書き込み先のフォルダパス。</param>
    /// <param name="cycle">書き込みサイクル。</param>
    /// <returns>書き込み可能なファイル名。</returns>
    public static string GetNewFileName(string folder, Cycle cycle) => GetNewFileName(folder, cycle, ".DAT");

    /// <summary>
    /// 書き込み莫のファイル名を取得します。
    /// </summary>
    /// <param name="folder">書き込み先のフォルダパス。</param>
    /// <param name="cycle">書き込みサイクル。</param>
    /// <param name="extension">拡張子</param>
    /// <returns>書き込み可能なファイル名。</returns>
    public static string GetNewFileName(string folder, Cycle cycle, string extension)
    {
        // Callers may pass the extension with or without its leading dot.
        if (!extension.StartsWith("."))
            extension = "." + extension;

        // %no% is a placeholder that the loop below replaces with a counter text. A one-day cycle
        // stamps only the date (yyMMdd), and any other cycle also adds the hour (yyMMdd_HH).
        var file = cycle == Cycle.OneDay
            ? $"{DateTime.Now:yyMMdd}_%no%{extension}"
            : $"{DateTime.Now:yyMMdd_HH}_%no%{extension}";

        // Ensures that the file pattern is appended as a child of the folder.
        if (!folder.EndsWith("\\"))
            folder += "\\";

        folder += file;

        // The counter starts at 1 and rises until StringUtils.ToAlphabet(i) yields a name that
        // File.Exists reports as missing. That first free name is returned.
        var i = 1;
        var no = StringUtils.ToAlphabet(i);
        while (System.IO.File.Exists(folder.Replace("%no%", no)))
        {
            i++;
            no = StringUtils.ToAlphabet(i);
        }

        return folder.Replace("%no%", no);

    }

    /// <summary>
    /// ファイル名の配列を連結したスペース区切りのファイル文字を返す。スペースを含むファイル名には行頭と行末にダブルクォーテーションをつける。
    /// </summary>
    /// <param name="filePaths">ファイル名の配列。</param>
    /// <returns>スペース区切りのファイル名文字列。</returns>
    public static string ToMultiFileString(string[] filePaths)
    {
        var result = string.Empty;
        foreach (var filePath in filePaths)
        {
            // Only a path with a space after index 0 is quoted. For example, ["a b.txt", "c.txt"]
            // becomes "\"a b.txt\" c.txt", and TrimEnd removes the trailing separator.
            if (filePath.IndexOf(' ') > 0)
                result += $"\"{filePath}\" ";
            else
                result += $"{filePath} ";
        }

        return result.TrimEnd();
    }

    /// <summary>
    /// スペース区切りでファイル名を含む文字列をファイル名の配列に変換
    /// </summary>
    /// <param name="filePath">スペース区切りのファイル名文字列。</param>
    /// <returns>ファイル名の配列</returns>
    public static string[] ToMultiFileArray(string filePath)
    {
        List<string> filePaths = new List<string>();
        string filePathStr = string.Empty;

        bool isEscapeSequence = false;

        // Walks the string one character at a time. A double quote toggles quoted mode and is
        // dropped. A space ends the current token only outside quotes and only once the token has
        // started, otherwise the space is kept in the token. For example, "\"a b.txt\" c.txt"
        // yields ["a b.txt", "c.txt"].
        while (!string.IsNullOrEmpty(filePath))
        {
            string character = filePath.Substring(0, 1);
            switch (character)
            {
                case " ":
                    if ((isEscapeSequence == false) && !string.IsNullOrEmpty(filePathStr))
                    {
                        filePaths.Add(filePathStr);
                        filePathStr = string.Empty;
                    }
                    else
                    {
                        filePathStr += character;
                    }
                    break;

                case "\"":
                    isEscapeSequence = !isEscapeSequence;
                    break;

                default:
                    filePathStr += character;
                    break;
            }
            // Drops the character just handled, so the loop ends when the string is empty.
            filePath = filePath.Substring(1, filePath.Length - 1);
        }

        // The last token has no trailing space to flush it, so it is added here.
        if (!string.IsNullOrEmpty(filePathStr))
        {
            filePaths.Add(filePathStr);
        }
        return filePaths.ToArray();
    }

    /// <summary>
    /// 重複しないファイル名を返します。
    /// </summary>
    /// <param name="sourceFileName">ファイル名。</param>
    /// <param name="suffix">付加文字列。</param>
    /// <param name="extension">拡張子。</param>
    /// <param name="zeroStart">ハイフンに付加される数字をゼロから開始するか</param>
    /// <returns>重複しないファイル名（拡張子付き）。</returns>
    public static string CreateFileName(string sourceFileName, string suffix, string extension, bool zeroStart = false)
    {
        // With zeroStart set to true, the first candidate carries no number. Otherwise probing
        // begins at -1, and it continues upward until a name does not exist.
        int i = zeroStart ? 0 : 1;
        string result;
        do
        {
            result = CreateFileName(sourceFileName, suffix, extension, i++);
        } while (System.IO.File.Exists(result));
        return result;
    }

    /// <summary>
    /// 重複しないファイル名を返します。
    /// </summary>
    /// <param name="sourceFileName">ファイル名。</param>
    /// <param name="suffix">付加文字列。</param>
    /// <param name="extension">拡張子。</param>
    /// <param name="no">ハイフンに付加する数字。</param>
    /// <returns>重複しないファイル名（拡張子付き）。</returns>
    private static string CreateFileName(string sourceFileName, string suffix, string extension, int no)
    {
        // The extension is used as given, with no dot added. For example, "dir\log.dat" with
        // suffix "err" and ".csv" yields "dir\log_err.csv" for 0, and "dir\log_err-2.csv" for 2.
        return no < 1
            ? $@"{Path.GetDirectoryName(sourceFileName)}\{Path.GetFileNameWithoutExtension(sourceFileName)}_{suffix}{extension}"
            : $@"{Path.GetDirectoryName(sourceFileName)}\{Path.GetFileNameWithoutExtension(sourceFileName)}_{suffix}-{no}{extension}";
    }

    /// <summary>
    /// ファイル名に含まれる最大の整数値をインクリメントした新しいファイル名を生成します。
    /// </summary>
    /// <param name="sourceFileName">元になるファイル名。</param>
    /// <returns>重複しないファイル名（拡張子付き）。</returns>
    public static string IncrementFileName(string sourceFileName)
    {
        int begin = -1;
        var fileName = Path.GetFileNameWithoutExtension(sourceFileName);
        int i;
        // Scans from the end to find the last digit. For "data12a", begin is 5, the index of "2".
        for (i = fileName.Length - 1; i >= 0; i--)
        {
            if (char.IsNumber(fileName[i]))
            {
                begin = i;
                break;
            }
        }

        // With no digit, the whole base name is passed to Increment. Otherwise only the prefix up
        // to and including the last digit is passed ("data12" in "data12a"), and the trailing text
        // and the extension are appended unchanged.
        return begin == -1
            ? Path.Combine(Path.GetDirectoryName(sourceFileName)!, fileName.Increment()) + Path.GetExtension(sourceFileName)
            : Path.Combine(Path.GetDirectoryName(sourceFileName)!, fileName[..(begin + 1)].Increment()) + fileName[(begin + 1)..] + Path.GetExtension(sourceFileName);
    }
}
