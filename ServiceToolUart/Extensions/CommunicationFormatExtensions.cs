/*
 * Reports whether a communication format uses commands; only CommunicationFormat.Serial returns
 * true, and every other value returns false.
 */
namespace ServiceToolUart.Extensions
{
    /// <summary>
    /// データ変換形式の拡張メソッド
    /// </summary>
    public static class CommunicationFormatExtensions
    {
        /// <summary>
        /// コマンドを使用するか
        /// </summary>
        /// <returns>使用する場合はtrue</returns>
        public static bool UseCommand(this CommunicationFormat format)
        {
            return format == CommunicationFormat.Serial;
        }
    }
}
