namespace ServiceToolUart.Extensions;

/// <summary>
/// 任意の型の拡張メソッドを提供します。
/// </summary>
public static class ObjectExtensions
{
    /// <summary>
    /// インスタンスが null でない場合は選択した値を、null の場合は既定値を取得します。
    /// </summary>
    /// <param name="self">対象のインスタンス。</param>
    /// <param name="selector">値を選択する関数。</param>
    /// <param name="forDefault">インスタンスが null の場合に返す値。</param>
    public static TResult? GetOrDefault<T, TResult>(this T? self, Func<T, TResult> selector, TResult? forDefault = default)
        => self is null ? forDefault : selector(self);

    /// <summary>
    /// 列挙体のメンバが指定のフラグを持たないかを判定します。
    /// </summary>
    public static bool HasNotFlag<T>(this T self, T flag) where T : struct, Enum => !self.HasFlag(flag);

    /// <summary>
    /// インスタンスが null でない場合に指定の処理を実行します。
    /// </summary>
    /// <param name="self">対象のインスタンス。</param>
    /// <param name="action">実行する処理。</param>
    public static void ExistAction<T>(this T? self, Action<T> action) where T : class
    {
        if (self is not null)
        {
            action(self);
        }
    }
}
