namespace ServiceToolUart.File
{
    /// <summary>
    /// DD4形式のファイルヘッダを表すクラス
    /// Offsets are in Dd4FileHeaderIndex. HWS files use the same header.
    /// </summary>
    public class Dd4FileHeader : AbstractFileHeader
    {
        /// <summary>
        /// 先頭レコード番号
        /// </summary>
        public short RecordStart { get; set; }

        /// <summary>
        /// 末尾レコード番号
        /// </summary>
        public short RecordEnd { get; set; }

        /// <summary>
        /// レコード数
        /// </summary>
        public short RecordMax { get; set; }

        /// <summary>
        /// インターバル(秒単位)
        /// </summary>
        public short Interval { get; set; }

        /// <summary>
        /// タイトル(100バイト)
        /// </summary>
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// ファイル・バージョン番号
        /// </summary>
        public short FileVersion { get; set; }

        /// <summary>
        /// 予備
        /// </summary>
        public short Reserve1 { get; set; }

        /// <summary>
        /// 冷媒コード(4バイト)
        /// </summary>
        public string Refrigerant { get; set; } = string.Empty;

        /// <summary>
        /// 予備(12バイト)
        /// </summary>
        public string Reserve2 { get; set; } = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Dd4FileHeader() { }
    }
}
