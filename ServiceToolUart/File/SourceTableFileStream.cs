/*
 * Parses a Shift-JIS table source into TableEntity objects for the caller's list. Read pulls the
 * stream in chunks of up to 1024 bytes, cuts it into lines at CR or LF, drops the text after ';',
 * and handles each line in turn. Once a line matching PTABLE…DW has been seen, DW … OFFSET lines
 * declare named tables with a bit width and element length, up to 64 at a time. Any line
 * containing DB then selects a declared table by its first token and appends its values as bytes.
 * Each table's Address is the running byte offset, starting at 256, at which its data begins, so
 * the tables form one contiguous image.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using System.Text;
using System.Text.RegularExpressions;

namespace ServiceToolUart.File
{
    /// <summary>
    /// テーブルのソースファイルストリーム
    /// </summary>
    public partial class SourceTableFileStream : MasterFileStream
    {
        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        public SourceTableFileStream(string path)
           : this(path, FileMode.Open)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        public SourceTableFileStream(string path, FileMode mode)
            : this(path, mode, FileAccess.Read)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        public SourceTableFileStream(string path, FileMode mode, FileAccess access)
            : this(path, mode, access, FileShare.Read)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        /// <param name="share">同じファイルに対して開かれる可能性のある他のハンドルの共有方法を決定するオプションを定数</param>
        public SourceTableFileStream(string path, FileMode mode, FileAccess access, FileShare share)
            : this(path, mode, access, share, 8)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        /// <param name="share">同じファイルに対して開かれる可能性のある他のハンドルの共有方法を決定するオプションを定数</param>
        /// <param name="bufferSize">ストリームのバッファーのサイズ。 既定のバッファー サイズは 8 です。</param>
        public SourceTableFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize)
            : this(path, mode, access, share, bufferSize, FileOptions.None)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        /// <param name="share">同じファイルに対して開かれる可能性のある他のハンドルの共有方法を決定するオプションを定数</param>
        /// <param name="bufferSize">ストリームのバッファーのサイズ。 既定のバッファー サイズは 8 です。</param>
        /// <param name="options">その他のファイル オプションを表す FileOptions の値</param>
        public SourceTableFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
            : base(path, mode, access, share, bufferSize, options)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="stream">基になるストリーム</param>
        public SourceTableFileStream(Stream stream)
            : base(stream)
        {
        }

        /// <summary>
        /// テーブルの読込
        /// </summary>
        /// <returns>バイト数</returns>
        public override int Read(List<TableEntity> collection)
        {
            // Sets the decoder on every call, so both the line text and the bytes stored in each
            // table are Shift-JIS, whatever Encoding held before.
            Encoding = Encoding.GetEncoding("Shift-JIS");
            // Total bytes taken from the stream, which is what Read returns; it is not the number
            // of tables.
            int count = 0;
            // Declared tables keyed by their name with tabs and spaces removed; DB lines look
            // tables up here by their first token.
            Dictionary<string, TableEntity> list = new Dictionary<string, TableEntity>();
            // Running address of the next data byte; it starts at 256 and grows by the encoded
            // length of every DB line that lands in a table.
            int address = 256;
            // Bytes of the line being built; it lives outside the chunk loop, so a line split
            // across two 1024-byte reads is still joined.
            List<byte> headers = new List<byte>();
            // Turned on by a PTABLE…DW line and off again once 64 tables exist; DW … OFFSET lines
            // are taken as declarations only while it is on.
            bool readedHeader = false;
            // Table that DB lines currently feed; it stays set across lines, so a DB line whose
            // first token names no table appends to the last table selected.
            TableEntity? entity = null;

            while (Length > Position)
            {
                // One byte larger than the read size, so the LF added at the end of the file
                // always fits.
                byte[] buffer = new byte[1024 + 1];
                int len = base.Read(buffer, 0, buffer.Length - 1);
                count += len;
                if (Length <= Position)
                {
                    // End the final line even when the file has no trailing CR or LF.
                    buffer[len] = 10;
                    len++;
                }

                for (int i = 0; i <= len - 1; i++)
                {
                    // CR and LF both end a line, so a CRLF pair gives an extra empty line, which
                    // the empty check below skips.
                    if (!(buffer[i] == 13) & !(buffer[i] == 10))
                    {
                        headers.Add(buffer[i]);
                    }
                    else
                    {
                        // Text after the first ';' is removed before any pattern is tried, so a
                        // commented-out DW or DB line is ignored.
                        var setting = RemoveComment(Encoding.GetString(headers.ToArray()));
                        // Blank or comment-only lines are skipped; the buffer is cleared first
                        // because continue bypasses the clear at the end of this branch.
                        if (string.IsNullOrEmpty(setting))
                        {
                            headers.Clear();
                            continue;
                        }

                        // The PTABLE line itself is also tested as a declaration just below, so a
                        // PTABLE line that also fits the DW … OFFSET pattern declares a table.
                        var checkHeader = RegexTableHeaderDW().Match(setting);
                        if (checkHeader.Success)
                        {
                            readedHeader = true;
                        }

                        // テーブルヘッダーを解析
                        if (readedHeader)
                        {
                            // Matches lines like "DW 0102H,OFFSET TBL_A", giving BIT "01", LENGTH
                            // "02" and NAME "TBL_A"; the greedy prefix means only the last four
                            // digits before H are used.
                            var header = RegexCallDwForHeader().Match(setting);
                            if (header.Success)
                            {
                                // BIT "01" gives Bit 8 and any other two digits give 4; Length is
                                // the LENGTH digits as a number, at most 99, and Type is the
                                // number of tables already in the list, so the first table gets
                                // "0".
                                TableEntity newEntity = new()
                                {
                                    Bit = Convert.ToByte(byte.Parse(header.Result("${BIT}")) == 1 ? 8 : 4),
                                    Length = Convert.ToByte(header.Result("${LENGTH}")),
                                    Type = list.Count.ToString()
                                };

                                // Tabs and spaces are removed, so the key holds no whitespace; DB
                                // lines are matched against it by their first split token.
                                string name = header.Result("${NAME}");
                                name = name.Replace("\t", string.Empty);
                                name = name.Replace(" ", string.Empty);
                                newEntity.Name = name;

                                // A repeated name keeps the first declaration; the later entity is
                                // discarded and does not add to the count used for Type.
                                if (!list.ContainsKey(name))
                                {
                                    list.Add(name, newEntity);
                                }

                                // After 64 tables, declaration parsing stops until another
                                // PTABLE…DW line turns it back on. Because the count then stays at
                                // 64 or more, each such line allows only one more table.
                                if (list.Count >= 64)
                                {
                                    readedHeader = false;
                                }
                            }
                        }

                        // DBからデータテーブルを解析
                        checkHeader = RegexCallDB().Match(setting);
                        // The pattern matches any line containing "DB" anywhere, which includes
                        // declaration lines whose text holds those letters.
                        if (checkHeader.Success)
                        {
                            // When the first token is a declared name, that table becomes current
                            // and its Address is set to the running address; otherwise the current
                            // table is kept.
                            string key = SplitData(setting)[0];
                            if (list.ContainsKey(key))
                            {
                                // The Address expression reproduces address unchanged: for
                                // example, 300 gives 256 * 1 + 44 = 300. Convert.ToByte throws
                                // OverflowException once address reaches 65536. A label seen on a
                                // second DB line moves that table's Address to the later value.
                                entity = list[key];

                                // テーブルのインデックスを算出
                                entity.Address = 256 * Convert.ToByte(address / 256) + Convert.ToByte(address % 256);
                            }

                            // DB lines that come before any declared table has been selected are
                            // ignored.
                            if (entity != null)
                            {
#pragma warning disable CA1866  // Casting to IndexOf(char)
                                // Keeps only the text after the first "DB": "TBL_A DB 12,34"
                                // leaves " 12,34", so the label is not stored as data.
                                if (setting.IndexOf("DB") > -1)
                                {
                                    setting = setting.Substring(setting.IndexOf("DB") + 2, setting.Length - (setting.IndexOf("DB") + 2));
                                }
#pragma warning restore CA1866

                                // The tokens are joined with no separator and encoded; if they
                                // come out as "1234", that is 4 bytes, and address moves from 256
                                // to 260.
                                string value = string.Join(string.Empty, SplitData(setting));
                                byte[] bytes = Encoding.GetBytes(value);

                                // テーブルのインデックスをインクリメント
                                address += bytes.Length;

                                // Data from several DB lines for the same table is appended in
                                // file order.
                                entity.Data.AddRange(bytes);
                            }
                        }

                        headers.Clear();
                    }
                }
            }

            // Results are appended to the caller's collection, which is not cleared first. Tables
            // that were declared but never fed by a DB line are included with no data and no
            // Address assigned here.
            foreach (var value in list.Values)
            {
                collection.Add(value);
            }
            return count;
        }

        /// <summary>
        /// テーブルの書込
        /// </summary>
        /// <param name="entity">テーブルエンティティ</param>
        public override void Write(TableEntity entity)
        {
        }

        /// <summary>
        /// PTABLE.*DW.*
        /// </summary>
        /// <returns></returns>
        [GeneratedRegex("PTABLE.*DW.*", RegexOptions.Compiled)]
        private static partial Regex RegexTableHeaderDW();

        /// <summary>
        /// .*DW.*(?<BIT>\d{2})(?<LENGTH>\d{2})H,OFFSET (?<NAME>.+)
        /// </summary>
        /// <returns></returns>
        [GeneratedRegex(@".*DW.*(?<BIT>\d{2})(?<LENGTH>\d{2})H,OFFSET (?<NAME>.+)", RegexOptions.Compiled)]
        private static partial Regex RegexCallDwForHeader();

        /// <summary>
        /// .*DB.*
        /// </summary>
        /// <returns></returns>
        [GeneratedRegex(@".*DB.*", RegexOptions.Compiled)]
        private static partial Regex RegexCallDB();

        /// <summary>
        /// コメントを削除します
        /// </summary>
        /// <param name="value">文字列</param>
        /// <returns></returns>
        private string RemoveComment(string value)
        {
#pragma warning disable CA1866  // Casting to IndexOf(char)
            // Cuts the text at the first ';' anywhere, even inside quotes; text without ';' is
            // returned as is.
            if (value.IndexOf(';') > -1)
            {
                value = value.Substring(0, value.IndexOf(';'));
            }
#pragma warning restore CA1866

            return value;
        }

        /// <summary>
        /// データを分割する
        /// </summary>
        /// <param name="value">文字列</param>
        /// <returns></returns>
        private string[] SplitData(string value)
        {
            // Delegates to StringUtils.SplitSettingData with ';', the tab, comma and space set,
            // and the single quote. The same call serves both the label lookup and the data
            // values, so changing these arguments changes both.
            return StringUtils.SplitSettingData(value, [";"], ["\t", ",", " "], ["'"]);
        }
    }
}
