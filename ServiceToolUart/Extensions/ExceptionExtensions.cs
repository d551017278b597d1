namespace ServiceToolUart.Extensions;

/// <summary>
/// 例外の拡張メソッドを提供します。
/// </summary>
public static class ExceptionExtensions
{
    /// <summary>
    /// スタックトレースを行単位で取得します。
    /// </summary>
    public static IEnumerable<string> StackTraceLines(this Exception ex)
        => (ex.StackTrace ?? string.Empty).Split(["\r\n", "\n"], StringSplitOptions.RemoveEmptyEntries);
}
