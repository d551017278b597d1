namespace ServiceToolUart.Extensions;

/// <summary>
/// 保存間隔の列挙型 <see cref="Interval"/> の拡張メソッドを提供します。
/// </summary>
public static class IntervalExtensions
{
    /// <summary>
    /// 保存間隔の表示文字列をリソースから取得します。このメソッドは拡張メソッドです。
    /// </summary>
    /// <param name="interval">保存間隔。</param>
    /// <returns>"EnumItem_Interval_" に続けて列挙体のメンバ名をキーとするリソース文字列。</returns>
    public static string ToIntervalResources(this Interval interval)
        => L10n.Localize($"EnumItem_Interval_{interval}");
}
