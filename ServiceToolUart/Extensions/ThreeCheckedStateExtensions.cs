namespace ServiceToolUart.Extensions;

/// <summary>
/// 3段階状態の列挙型 <see cref="ThreeCheckedState"/> の拡張メソッドを提供します。
/// </summary>
public static class ThreeCheckedStateExtensions
{
    /// <summary>
    /// 列挙体のメンバが <see cref="ThreeCheckedState.Checked"/> かどうかを返します。
    /// メソッドは拡張メソッドです。
    /// </summary>
    /// <param name="state"><see cref="ThreeCheckedState"/> 列挙体のメンバ。</param>
    /// <returns><see cref="ThreeCheckedState.Checked"/>の場合は <see langword="true"/> 、
    /// 上記以外の場合 <see langword="false" />。</returns>
    public static bool IsChecked(
        this ThreeCheckedState state)
        => state == ThreeCheckedState.Checked;
}
