namespace ServiceToolUart.Extensions;

/// <summary>
/// 数値の拡張メソッドを提供します。
/// </summary>
public static class NumberExtensions
{
    /// <summary>
    /// 指定の小数桁で切り捨てます。
    /// </summary>
    /// <param name="value">対象の値。</param>
    /// <param name="digits">小数桁数。</param>
    public static double RoundDown(this double value, int digits) => Math.Round(value, digits, MidpointRounding.ToZero);

    /// <summary>
    /// 指定の小数桁で JIS Z 8401 の規則 A（偶数丸め）により丸めます。
    /// </summary>
    /// <param name="value">対象の値。</param>
    /// <param name="digits">小数桁数。</param>
    public static double RoundJis(this double value, int digits) => Math.Round(value, digits, MidpointRounding.ToEven);

    /// <summary>
    /// 整数を16進数文字列に変換します。
    /// </summary>
    public static string IntegerToHexString(this int value) => value.ToString("X", CultureInfo.InvariantCulture);

    /// <summary>
    /// 値を最小値から最大値の範囲に収めます。
    /// </summary>
    /// <param name="value">対象の値。</param>
    /// <param name="maximum">最大値。</param>
    /// <param name="minimum">最小値。</param>
    public static T WithIn<T>(this T value, T maximum, T minimum) where T : IComparable<T>
        => value.CompareTo(maximum) > 0 ? maximum : value.CompareTo(minimum) < 0 ? minimum : value;
}
