namespace ServiceToolUart.Extensions;

/// <summary>
/// 配列およびスパンの拡張メソッドを提供します。
/// </summary>
public static class ArrayExtensions
{
    /// <summary>
    /// 配列の各要素に対して処理を実行します。
    /// </summary>
    /// <param name="source">対象の配列。</param>
    /// <param name="action">各要素に対する処理。</param>
    public static void Iterate<T>(this T[] source, Action<T> action) => Array.ForEach(source, action);

    /// <summary>
    /// 配列が null または要素を持たないかを判定します。
    /// </summary>
    public static bool IsEmpty<T>(this T[]? source) => source is null || source.Length == 0;

    /// <summary>
    /// 配列の指定範囲を新しい配列として取得します。
    /// </summary>
    /// <param name="source">対象の配列。</param>
    /// <param name="start">開始インデックス。</param>
    /// <param name="count">要素数。</param>
    public static T[] Range<T>(this T[] source, int start, int count) => source.AsSpan(start, count).ToArray();

    /// <summary>
    /// スパンの指定範囲を新しい配列として取得します。
    /// </summary>
    /// <param name="source">対象のスパン。</param>
    /// <param name="start">開始インデックス。</param>
    /// <param name="count">要素数。</param>
    public static T[] Range<T>(this ReadOnlySpan<T> source, int start, int count) => source.Slice(start, count).ToArray();

    /// <summary>
    /// 配列の先頭から指定数の要素を、コピー先配列の指定位置へコピーします。
    /// </summary>
    /// <param name="source">コピー元の配列。</param>
    /// <param name="destination">コピー先の配列。</param>
    /// <param name="destinationIndex">コピー先の開始インデックス。</param>
    /// <param name="count">要素数。</param>
    public static void SpanCopyTo<T>(this T[] source, T[] destination, int destinationIndex, int count) => source.AsSpan(0, count).CopyTo(destination.AsSpan(destinationIndex));
}
