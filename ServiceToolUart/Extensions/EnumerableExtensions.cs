/*
 * Provides foreach-style helpers, with an optional running index and a state argument passed to
 * the callback so a lambda need not capture locals. It also offers stateful Any and FirstOrDefault
 * that stop at the first match, an emptiness test that treats null as empty, a bounds-checked list
 * read that falls back to a given value, and an add-or-replace for dictionaries. The loop helpers
 * enumerate the source once, in its own order.
 */
namespace ServiceToolUart.Extensions;

/// <summary>
/// シーケンスの拡張メソッドを提供します。
/// </summary>
public static class EnumerableExtensions
{
    /// <summary>
    /// シーケンスの各要素に対して処理を実行します。
    /// </summary>
    /// <param name="source">対象のシーケンス。</param>
    /// <param name="action">各要素に対する処理。</param>
    public static void Iterate<T>(this IEnumerable<T> source, Action<T> action)
    {
        // An exception from the action stops the loop; items already processed stay processed.
        foreach (var item in source)
        {
            action(item);
        }
    }

    /// <summary>
    /// シーケンスの各要素に対して、要素のインデックスを渡して処理を実行します。
    /// </summary>
    /// <param name="source">対象のシーケンス。</param>
    /// <param name="action">各要素とインデックスに対する処理。</param>
    public static void Iterate<T>(this IEnumerable<T> source, Action<T, int> action)
    {
        // The index starts at 0 on every call and follows enumeration order, so for "a", "b" the
        // action gets ("a", 0) and then ("b", 1).
        var index = 0;
        foreach (var item in source)
        {
            // Post-increment passes the current index, then advances it for the next item.
            action(item, index++);
        }
    }

    /// <summary>
    /// シーケンスの各要素に対して、状態を渡して処理を実行します。
    /// </summary>
    /// <param name="source">対象のシーケンス。</param>
    /// <param name="action">各要素と状態に対する処理。</param>
    /// <param name="state">処理に渡す状態。</param>
    public static void Iterate<T, TState>(this IEnumerable<T> source, Action<T, TState> action, TState state)
    {
        // Every call receives the same state value, so a reference-type state can collect results
        // across items.
        foreach (var item in source)
        {
            action(item, state);
        }
    }

    /// <summary>
    /// シーケンスの各要素に対して、インデックスと状態を渡して処理を実行します。
    /// </summary>
    /// <param name="source">対象のシーケンス。</param>
    /// <param name="action">各要素、インデックスおよび状態に対する処理。</param>
    /// <param name="state">処理に渡す状態。</param>
    public static void Iterate<T, TState>(this IEnumerable<T> source, Action<T, int, TState> action, TState state)
    {
        // As in the two-argument overload, the index counts from 0 per call and the state is
        // passed unchanged.
        var index = 0;
        foreach (var item in source)
        {
            action(item, index++, state);
        }
    }

    /// <summary>
    /// 状態を渡して、条件を満たす要素が存在するかを判定します。
    /// </summary>
    public static bool Any<T, TState>(this IEnumerable<T> source, Func<T, TState, bool> predicate, TState state)
    {
        // Enumeration stops at the first match, so later items of a lazy sequence are never
        // produced.
        foreach (var item in source)
        {
            if (predicate(item, state))
            {
                return true;
            }
        }

        // An empty source, or one with no match, gives false.
        return false;
    }

    /// <summary>
    /// 状態を渡して、条件を満たす最初の要素を取得します。存在しない場合は既定値を返します。
    /// </summary>
    public static T? FirstOrDefault<T, TState>(this IEnumerable<T> source, Func<T, TState, bool> predicate, TState state)
    {
        // The first match in enumeration order is returned.
        foreach (var item in source)
        {
            if (predicate(item, state))
            {
                return item;
            }
        }

        // For a value type this is its zero value, so a matching item equal to default cannot be
        // told apart from no match.
        return default;
    }

    /// <summary>
    /// シーケンスが null または要素を持たないかを判定します。
    /// </summary>
    public static bool IsEmpty<T>(this IEnumerable<T>? source) => source is null || !source.Any();

    /// <summary>
    /// 指定インデックスの要素を取得します。範囲外の場合は既定値を返します。
    /// </summary>
    /// <param name="source">対象のリスト。</param>
    /// <param name="index">インデックス。</param>
    /// <param name="defaultValue">範囲外の場合に返す値。</param>
    public static T GetIndexItem<T>(this IList<T>? source, int index, T defaultValue = default!)
        => source is not null && index >= 0 && index < source.Count ? source[index] : defaultValue;

    /// <summary>
    /// キーが存在する場合は値を更新し、存在しない場合は追加します。
    /// </summary>
    public static void AddOrUpdate<TKey, TValue>(this Dictionary<TKey, TValue> source, TKey key, TValue value) where TKey : notnull
        => source[key] = value;
}
