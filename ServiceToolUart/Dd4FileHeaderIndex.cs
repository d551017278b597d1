/*
 * Byte offsets of fields in the DD4 file header.
 */
namespace ServiceToolUart
{
    public enum Dd4FileHeaderIndex
    {
        RecordStart = 0,                // 1(short)レコード番号（允i)
        RecordEnd = 2,                  // 1(short)レコード番号（允i)
        RecordMax = 4,                  // 1(short)128より少ないかもしれない！
        Interval = 6,                   // 1(short)インターバル(秒単位)
        Comment = 8,                    // 50(backetn)タイトル
        FileVersion = 108,              // 1(short)ファイル・バージョン番号
        /// <summary>
        /// Later fields are counted from FileVersion: Reserve1 is at 110, Refrigerant at 112 and
        /// Reserve2 at 116.
        /// </summary>
        Reserve1 = FileVersion + 2,     // 2(short)予備
        Refrigerant = FileVersion + 4,  // 2(short) 冷媒コード
        Reserve2 = FileVersion + 8,     // 12(byte) 予備
    }
}
