using ServiceToolUart.Common.Utils;

namespace ServiceToolUart.File
{
    /// <summary>
    /// DD5形式のファイルヘッダを表すクラス
    /// Layout: series name (3 ASCII bytes), header length (short), version (2 bytes), system type
    /// (1 byte), data type (1 byte), comment (UTF-8), 0xFF.
    /// </summary>
    public class Dd5FileHeader : AbstractFileHeader
    {
        /// <summary>
        /// シリアスネーム(3文字)
        /// </summary>
        public string SoftwareName { get; set; } = "DD5";

        /// <summary>
        /// ヘッダ全長
        /// The bytes after the length field up to, not including, the 0xFF terminator: version (2),
        /// system type (1), data type (1) and the comment.
        /// </summary>
        public int HeaderLength => 2 + 1 + 1 + System.Text.Encoding.UTF8.GetByteCount(Comment);

        /// <summary>
        /// バージョン("a.b.c.d"、各桁0～9)
        /// </summary>
        public string Version { get; set; } = AppUtils.GetFileVersion();

        /// <summary>
        /// システムタイプ
        /// </summary>
        public SystemType SystemType { get; set; }

        /// <summary>
        /// データ区分
        /// </summary>
        public byte DataTypes { get; set; }

        /// <summary>
        /// コメント
        /// </summary>
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="systemType">システムタイプ</param>
        public Dd5FileHeader(SystemType systemType)
        {
            SystemType = systemType;
        }
    }
}
