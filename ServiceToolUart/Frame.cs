using System.Runtime.InteropServices;
using System.Text;

namespace ServiceToolUart;

/// <summary>
/// フレームを表現する不変なエンティティ
/// </summary>
[StructLayout(LayoutKind.Auto)]
public readonly struct Frame(DateTime time, TimeSpan interval, byte[] value, int retry)
{
    /// <summary>
    /// 受信日時。
    /// </summary>
    public DateTime Time { get; } = time;

    /// <summary>
    /// 直前に受信したフレームの受信時からの経過時間。
    /// </summary>
    public TimeSpan Interval { get; } = interval;

    /// <summary>
    /// 内包するバイト配。
    /// </summary>
    public byte[] Value { get; } = value;

    /// <summary>
    /// リトライ回数
    /// </summary>
    public int Retry { get; } = retry;

    /// <summary>
    /// スペース区切りの値文字列を返します。
    /// </summary>
    public override string ToString()
    {
        // Two upper-case hex digits per byte, separated by spaces; for {0x02, 0xA1} this gives "02
        // A1". An empty array gives an empty string.
        var sb = new StringBuilder();
        for (var i = 0; i < Value.Length; i++)
            sb.Append($"{Value[i]:X2} ");
        // Removes the trailing space left after the last byte.
        return sb.ToString().TrimEnd();
    }
}
