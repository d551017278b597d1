/*
 * Extension methods on strings and string arrays. The first group gives case-insensitive ordinal
 * keyword, prefix, suffix and substring tests that treat a null target as no match. The second
 * group converts text: URL escaping, raising or lowering a trailing decimal number, hex parsing,
 * invariant-culture re-formatting and composite formatting. The indexed array helpers bound-check
 * the index and delegate to the single-string tests. Increment and Decrement use IsNumeric to find
 * the trailing digits. IsNumeric and ToGlobalize parse input with the current culture, while
 * ToGlobalize writes its output with the invariant culture.
 */
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace ServiceToolUart.Extensions;

#region SearchExtension

/// <summary>
/// 文字列拡張クラス
/// </summary>
public static partial class StringExtensions
{
    /// <summary>
    /// ターゲット文字列の配列が条件のキーワードと一致するかを判定を行い、結果を取得します。
    /// </summary>
    /// <param name="self">対象とする文字列配列</param>
    /// <param name="key">比較する文字列</param>
    /// <param name="index">配列のインデックス</param>
    /// <returns>
    ///   <c>true</c> if is key start otherwise, <c>false</c>.
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasKeyword(this string[]? self, string key, int index)
    {
        // An index at or beyond the array length, or a null array, gives false rather than an
        // exception.
        if (self is not null && self.Length > index)
        {
            return self.AsSpan()[index].IsKeyword(key);
        }

        return false;
    }

    /// <summary>
    /// ターゲット文字列の配列が条件のキーワードと一致するかを判定を行い、結果を取得します。
    /// </summary>
    /// <param name="self">対象とする文字列配列</param>
    /// <param name="key">比較する文字列列挙型</param>
    /// <returns>
    ///   <c>true</c> if is key start otherwise, <c>false</c>.
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasKeyword(this string[]? self, string key)
    {
        if (self is not null)
        {
            // Matches when any element equals key ignoring case, through the Any overload that
            // receives key as its state argument.
            return self.Any((x, status) => x.IsKeyword(status), key);
        }

        return false;
    }

    /// <summary>
    /// ターゲット文字列が条件のキーワードから始まるかを判定を行い、結果を取得します。
    /// </summary>
    /// <param name="self">対象とする文字列配列</param>
    /// <param name="key">比較する文字列</param>
    /// <param name="index">配列のインデックス</param>
    /// <returns>
    ///   <c>true</c> if is key start otherwise, <c>false</c>.
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasKeyStart(this string[]? self, string key, int index)
    {
        // Prefix test on one element, with the same length and null guard as the indexed
        // HasKeyword.
        if (self is not null && self.Length > index)
        {
            return self.AsSpan()[index].IsKeyStart(key);
        }

        return false;
    }

    /// <summary>
    /// ターゲット文字列が条件のキーワードで終わるかを判定を行い、結果を取得します。
    /// </summary>
    /// <param name="self">対象とする文字列配列</param>
    /// <param name="key">比較する文字列</param>
    /// <param name="index">配列のインデックス</param>
    /// <returns>
    ///   <c>true</c> if is key end otherwise, <c>false</c>.
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool HasKeyEnd(this string[]? self, string key, int index)
    {
        // Suffix test on one element; an out-of-range index or null array gives false.
        if (self is not null && self.Length > index)
        {
            return self.AsSpan()[index].IsKeyEnd(key);
        }

        return false;
    }

    /// <summary>
    /// ターゲット文字列が条件のキーワードと一致するかを判定を行い、結果を取得します。
    /// </summary>
    /// <param name="self">対象とする文字列</param>
    /// <param name="key">比較する文字列</param>
    /// <returns>
    ///   <c>true</c> if is key start otherwise, <c>false</c>.
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsKeyword(this string? self, string key)
    {
        // OrdinalIgnoreCase compares character codes case-insensitively, without culture rules, so
        // "ABC" matches "abc" on any system locale.
        return self is not null && self.Equals(key, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// ターゲット文字列が条件のキーワードと一致するかを判定を行い、結果を取得します。
    /// </summary>
    /// <param name="self">対象とする文字列</param>
    /// <param name="keys">比較する文字列配列</param>
    /// <returns>
    ///   <c>true</c> if is key start otherwise, <c>false</c>.
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsKeyword(this string? self, string[] keys)
    {
        if (self is not null)
        {
            // The target string is passed as the state, and each key is compared with it ordinally
            // ignoring case.
            return keys.Any((x, status) => status.Equals(x, StringComparison.OrdinalIgnoreCase), self);
        }

        return false;
    }

    /// <summary>
    /// ターゲット文字列が条件のキーワードから始まるかを判定を行い、結果を取得します。
    /// </summary>
    /// <param name="self">対象とする文字列</param>
    /// <param name="key">比較する文字列</param>
    /// <returns>
    ///   <c>true</c> if is key start otherwise, <c>false</c>.
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsKeyStart(this string? self, string key)
    {
        // An empty key is a prefix of every non-null string, so it returns true.
        return self is not null && self.StartsWith(key, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// ターゲット文字列が条件のキーワードで終わるかを判定を行い、結果を取得します。
    /// </summary>
    /// <param name="self">対象とする文字列</param>
    /// <param name="key">比較する文字列</param>
    /// <returns>
    ///   <c>true</c> if is key end otherwise, <c>false</c>.
    /// </returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsKeyEnd(this string? self, string key)
    {
        // An empty key is a suffix of every non-null string, so it returns true.
        return self is not null && self.EndsWith(key, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 文字列があるときに、きーが含まれるどうかを判断する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IgnoreContains(this string self, string key)
    {
        // A null or empty target returns false even for an empty key, although Contains alone
        // would report true there.
        return !string.IsNullOrEmpty(self) && self.Contains(key, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 文字列があるときに、きーが含まれるどうかを判断して、含めば、きーの場所を取得する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="key"></param>
    /// <param name="index">出力されたきーの場所（見つかないなら、-１）</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IgnoreContains(this string self, string key, out int index)
    {
        // The -1 is set before the early return, so callers see it on null or empty input.
        index = -1;
        if (string.IsNullOrEmpty(self))
        {
            return false;
        }

        // With a non-empty target and an empty key, IndexOf reports 0, so the result is true.
        index = self.IgnoreIndexOf(key);
        return index > -1;
    }

    /// <summary>
    /// 文字列があるときに、きーが含まれるどうかを判断して、きーの場所を取得する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="key"></param>
    /// <returns>出力されたきーの場所（見つかないなら、-１）</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int IgnoreIndexOf(this string? self, string key)
    {
        // A null target yields -1, the same value as "not found".
        return self?.IndexOf(key, StringComparison.OrdinalIgnoreCase) ?? -1;
    }

    /// <summary>
    /// 文字列があるかどうかを確認して、空白かnullの状態を含むかを選べて、判定する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="checkWhiteSpace">空白かnullの状態を含むか</param>
    /// <returns>文字列があれば、True</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNotEmpty(this string? self, bool checkWhiteSpace = false)
    {
        if (self is null)
        {
            return false;
        }

        // With checkWhiteSpace false, "  " counts as not empty. With true, whitespace-only text
        // counts as empty.
        return !checkWhiteSpace ? !string.IsNullOrEmpty(self) : !string.IsNullOrWhiteSpace(self);
    }

    /// <summary>
    /// Source-generated pattern that requires one or more hex digits and nothing else.
    /// HexStringToInteger uses it after stripping prefixes.
    /// </summary>
    [GeneratedRegex("^[0-9A-Fa-f]+$", RegexOptions.Compiled)]
    private static partial Regex RegexValidInteger();
    #endregion

    /// <summary>
    /// 文字列をWeb向けに変換する
    /// </summary>
    /// <param name="value">変換前文字列</param>
    /// <returns>変換後文字列</returns>
    public static string URLEncode(this string value)
    {
        // "%" is escaped first so the percent signs added by later replacements are not escaped
        // again. Example: "a b%" becomes "a%20b%25". Only the platform's newline sequence is
        // turned into %0D%0A.
        return value
                .Replace("%", "%25")
                .Replace("=", "%3D")
                .Replace("?", "%3F")
                .Replace("&", "%26")
                .Replace("\"", "%22")
                .Replace("#", "%23")
                .Replace(" ", "%20")
                .Replace(Environment.NewLine, "%0D%0A");
    }

    /// <summary>
    /// 文字列末尾の数値を1増やす
    /// </summary>
    /// <param name="value">変換前文字列</param>
    /// <returns>変換後文字列</returns>
    public static string Increment(this string value)
    {
        // Empty or null input starts the count at "1".
        if (string.IsNullOrEmpty(value))
        {
            return "1";
        }

        string number = string.Empty;
        // Scans from the end and collects trailing characters until one fails IsNumeric. Example:
        // "ab12" collects "12".
        for (int i = value.Length - 1; i >= 0; i--)
        {
            var character = value.Substring(i, 1);
            if (!character.IsNumeric())
            {
                break;
            }

            number = character + number;
        }

        // No trailing digits, so "1" is appended: "abc" gives "abc1".
        if (!number.IsNumeric())
        {
            return value + "1";
        }

        List<int> digits = new List<int>();
        foreach (var digit in number.ToCharArray())
        {
            // Converting a char to byte gives its code, and subtracting the code of '0' gives the
            // digit's value. Insert(0) stores the digits least significant first.
            int add = System.Convert.ToByte(digit) - System.Convert.ToByte('0');
            digits.Insert(0, add);
        }

        // The first digit is always increased. After a carry, isup stays true and the next digit
        // already holds its +1, so it is only checked for overflow.
        bool isup = false;
        for (var i = 0; i <= digits.Count - 1; i++)
        {
            var n = digits[i];
            if (!isup)
            {
                n++;
            }

            // A digit can reach at most 10 here, so 10 - n stores 0 and the carry moves up.
            // Example: "a19" is stored as [9,1]; 9 becomes 0 and 1 becomes 2, giving "a20".
            if (n > 9)
            {
                digits[i] = 10 - n;
                if (digits.Count > i + 1)
                {
                    digits[i + 1]++;
                    isup = true;
                }
                else
                {
                    // Carry out of the top digit adds a new leading 1. The i++ makes the loop end,
                    // so "99" becomes "100".
                    digits.Add(1);
                    i++;
                }
            }
            else
            {
                digits[i] = n;
                break;
            }
        }

        // Restores most-significant-first order before the digits are joined back into text.
        digits.Reverse();

        string newNumber = string.Empty;
        for (var i = 0; i <= digits.Count - 1; i++)
        {
            newNumber += $"{digits[i]}";
        }

        // Replaces only the trailing number and keeps the prefix. The result can be one character
        // longer after a carry.
        return value.Substring(0, value.Length - number.Length) + newNumber;
    }

    /// <summary>
    /// 文字列末尾の数値を1減らす
    /// </summary>
    /// <param name="value">変換前文字列</param>
    /// <returns>変換後文字列</returns>
    public static string Decrement(this string value)
    {
        // Empty or null input returns "1", the same as Increment.
        if (string.IsNullOrEmpty(value))
        {
            return "1";
        }

        string number = string.Empty;
        for (int i = value.Length - 1; i >= 0; i--)
        {
            var character = value.Substring(i, 1);
            if (!character.IsNumeric())
            {
                break;
            }

            number = character + number;
        }

        if (!number.IsNumeric())
        {
            return value + "1";
        }

        // A trailing number made only of zeros, such as "a00", is returned unchanged instead of
        // going below zero.
        if (number.Trim('0').Length == 0)
        {
            return value.Substring(0, value.Length - number.Length) + number;
        }

        List<int> digits = new List<int>();
        foreach (var digit in number.ToCharArray())
        {
            int add = System.Convert.ToByte(digit) - System.Convert.ToByte('0');
            digits.Insert(0, add);
        }

        // The lowest digit is always decreased. After a borrow, isdown is true and the next digit
        // already holds its -1, so it is only checked for underflow.
        bool isdown = false;
        for (var i = 0; i <= digits.Count - 1; i++)
        {
            var n = digits[i];
            if (!isdown)
            {
                n--;
            }

            // A digit can only reach -1 here, so 10 + n stores 9 and the borrow moves up. Example:
            // "a20" is stored as [0,2] and becomes [9,1].
            if (n < 0)
            {
                digits[i] = 10 + n;
                if (digits.Count > i + 1)
                {
                    digits[i + 1]--;
                    isdown = true;
                }
                else
                {
                    digits.Add(1);
                }
            }
            else
            {
                digits[i] = n;
                break;
            }
        }

        digits.Reverse();

        string newNumber = string.Empty;
        for (var i = 0; i <= digits.Count - 1; i++)
        {
            newNumber += $"{digits[i]}";
        }

        // Leading zeros are kept, so the width does not change: "a10" becomes "a09".
        return value.Substring(0, value.Length - number.Length) + newNumber;
    }

    /// <summary>
    /// 文字列を数値系に変換する
    /// </summary>
    /// <param name="value">16進数で表示された文字列</param>
    /// <returns>変換された値</returns>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int HexStringToInteger(this string value)
    {
        // Surrounding whitespace is removed first, so input that is only whitespace reaches the
        // empty check and throws ArgumentException.
        value = value.Trim();

        ArgumentException.ThrowIfNullOrEmpty(value, nameof(value));

        // Prefixes are stripped in either letter case. Example: "&hFF" gives "FF", and "0x1F"
        // gives "1F".
        if (value.IsKeyStart("&h"))
        {
            value = value.Replace("&h", "").Replace("&H", "");
        }

        if (value.IsKeyStart("0x"))
        {
            value = value.Replace("0x", "").Replace("0X", "");
        }

        // Anything left that is not pure hex, such as "1G" or an empty string after stripping,
        // throws ArgumentException.
        if (!RegexValidInteger().IsMatch(value))
        {
            throw new ArgumentException();
        }

        // Base-16 conversion reads 8-digit values as two's complement, so "FFFFFFFF" gives -1, and
        // more than 8 digits overflows. Example: "1F" gives 31.
        return System.Convert.ToInt32(value, 16);
    }
    
    /// <summary>
    /// 数値変換可能かを確認する
    /// </summary>
    /// <param name="value">確認する文字列</param>
    /// <returns>数値変換可能ならTrue</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNumeric(this string value)
    {
        double result;
        // NumberStyles.Any with the current culture accepts signs, group and decimal separators,
        // exponents and currency symbols, not only plain digits.
        return double.TryParse(value, System.Globalization.NumberStyles.Any, null, out result);
    }

    /// <summary>
    /// 文字列をCultureInfo.InvariantCultureフォーマットに変換する
    /// </summary>
    /// <param name="value">文字列</param>
    /// <param name="format">このメソッド出力の文字列作成方法 未設定ならそのまま</param>
    /// <returns>変換後の文字列</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string ToGlobalize(this string value, string format = "")
    {
        string result = value;
        double backdouble;
        // Tries double, then float, then DateTime, parsing in the current culture. The first type
        // that parses decides how the value is re-written. Text that parses as none of them is
        // returned unchanged.
        if (double.TryParse(value, out backdouble))
        {
            result = value.ToGlobalize(typeof(double), format);
        }
        else
        {
            float backfloat;
            if (float.TryParse(value, out backfloat))
            {
                result = value.ToGlobalize(typeof(float), format);
            }
            else
            {
                DateTime backdate;
                if (DateTime.TryParse(value, out backdate))
                {
                    result = value.ToGlobalize(typeof(DateTime), format);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 文字列をCultureInfo.InvariantCultureフォーマットに変換する
    /// </summary>
    /// <param name="value">変換前文字列</param>
    /// <param name="type">対象フォーマットタイプ</param>
    /// <param name="format">変換後書式</param>
    /// <returns>変換後の文字列</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string ToGlobalize(this string value, Type type, string format = "")
    {
        // Reparses with the current culture and writes with the invariant culture. Example: under
        // a culture with a comma decimal separator, "1,5" becomes "1.5".
        var culture = System.Globalization.CultureInfo.InvariantCulture;
        float backfloat;
        // The value is re-formatted only when the type matches and parsing succeeds; otherwise it
        // is returned as given.
        if (type == typeof(float) && float.TryParse(value, out backfloat))
        {
            value = string.IsNullOrEmpty(format) ? backfloat.ToString(culture) : backfloat.ToString(format, culture);
        }
        else
        {
            double backdouble;
            if (type == typeof(double) && double.TryParse(value, out backdouble))
            {
                value = string.IsNullOrEmpty(format) ? backdouble.ToString(culture) : backdouble.ToString(format, culture);
            }
            else
            {
                DateTime backdate;
                if (type == typeof(DateTime) && DateTime.TryParse(value, out backdate))
                {
                    value = string.IsNullOrEmpty(format) ? backdate.ToString(culture) : backdate.ToString(format, culture);
                }
            }
        }

        return value;
    }

    #region ToFormatString

    /// <summary>
    /// 文字列に指定のオブジェクトを書式化した文字列を挿入します
    /// <para>例: "A total of {0:n1} files were found!".AsFormat(12.3567)</para>
    /// </summary>
    /// <param name="formatText">書式指定文字列</param>
    /// <param name="args">書式に挿入する値</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string AsFormat(this string formatText, params object?[]? args)
    {
        // The format string is parsed on each call, and a malformed one throws FormatException.
        // The null provider means the current culture formats the arguments.
        CompositeFormat format = CompositeFormat.Parse(formatText);
        return string.Format(null, format, args!);
    }

    /// <summary>
    /// 文字列に指定のオブジェクトを書式化した文字列を挿入します
    /// <para>例: "A total of {0:n1} files were found!".AsFormat(12.3567)</para>
    /// </summary>
    /// <param name="formatText">書式指定文字列</param>
    /// <param name="args">書式に挿入する値</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static string AsFormat(this string formatText, ReadOnlySpan<object?> args)
    {
        // Same as the array overload, but takes a span, so no params array is allocated at the
        // call site.
        CompositeFormat format = CompositeFormat.Parse(formatText);
        return string.Format(null, format, args);
    }

    #endregion
}
