/*
 * Fixed byte lengths of file headers, file records and unit blocks.
 */
namespace ServiceToolUart
{
    public enum DataLength
    {
        Dd4FileHeader = 128,
        Dd4File = 8638,
        SerialSwrtHeader = 134, // ヘッダ部分
        /// <summary>
        /// Equals the header length, so both names share one value.
        /// </summary>
        SerialSwrtFile = 134,
        ParallelSwrtHeader = 256,
        ParallelSwrtFile = 256, // 1000byte以下であり、かつ64の倍数にしておく
        OutUnit = 124,
        InUnit = 125,
        HwsFile = 638,
    }
}
