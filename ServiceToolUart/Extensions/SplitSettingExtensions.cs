namespace ServiceToolUart.Extensions;

/// <summary>
/// 分割設定の列挙型 <see cref="SplitSetting"/> の拡張メソッドを提供します。
/// </summary>
public static class SplitSettingExtensions
{
    /// <summary>
    /// 分割する単位の BYTE数を取得します。このメソッドは拡張メソッドです。
    /// </summary>
    /// <param name="source">このメソッドが呼び出される指定のインスタンス。</param>
    /// <returns>BYTE数。</returns>
    public static long ToByteValue(this SplitSetting source)
        => source switch
        {
            SplitSetting.FloppyDisk => 1457664L,
            SplitSetting.Zip100 => 100431872L,
            SplitSetting.CD700 => 734003200L,
            SplitSetting.DVDplusR => 4698669056L,
            _ => default, // None
        };
}
