namespace ServiceToolUart.File
{
    /// <summary>
    /// DDFileのファイルヘッダを表すクラス
    /// </summary>
    public class DdCustomFileHeader : AbstractFileHeader
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DdCustomFileHeader() { }

    }
}
