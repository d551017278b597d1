/*
 * Converts table data to and from a text form. Read goes through the stream byte by byte, treats
 * every line containing "T" followed by a digit as the header of a new table, and collects the
 * lines after it. When the next header or the end of the file comes, those lines are split into
 * comma fields, joined and encoded into one TableEntity, keyed by the first four characters of its
 * header. Write produces the same form: a header built from Bit and a running table number, then
 * the data as comma-separated fields, 16 per line. Both directions use the stream's Encoding,
 * which this class does not set.
 */
using ServiceToolUart.Entity;
using System.Text;
using System.Text.RegularExpressions;

namespace ServiceToolUart.File
{
    /// <summary>
    /// テーブルのソースファイルストリーム
    /// </summary>
    public partial class TextTableFileStream : MasterFileStream
    {
        /// <summary>
        /// Number of tables written so far by this instance; it numbers the header lines and starts
        /// at 0 for each new stream.
        /// </summary>
        private int _count = 0;

        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        public TextTableFileStream(string path)
           : this(path, FileMode.Open)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        public TextTableFileStream(string path, FileMode mode)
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
        public TextTableFileStream(string path, FileMode mode, FileAccess access)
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
        public TextTableFileStream(string path, FileMode mode, FileAccess access, FileShare share)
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
        public TextTableFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize)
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
        public TextTableFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
            : base(path, mode, access, share, bufferSize, options)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// テーブルのソースファイルストリームを初期化する
        /// </summary>
        /// <param name="stream">基になるストリーム</param>
        public TextTableFileStream(Stream stream)
            : base(stream)
        {
        }

        /// <summary>
        /// テーブルの読込
        /// </summary>
        /// <returns>バイト数</returns>
        public override int Read(List<TableEntity> collection)
        {
            // Bytes read from the stream, returned at the end.
            int count = 0;
            Dictionary<string, TableEntity> list = [];
            // Running address of the next table's data, starting at 256 and advanced by each
            // table's encoded length.
            int address = 256;
            // BIT digit of the currently open header, stored as the second metadata byte of its
            // table.
            byte type = 0;
            string name = string.Empty;
            // Key of the open table; it is empty until the first header, so non-blank text before
            // any header forms a table with an empty key.
            string strKey = string.Empty;
            // Metadata passed to TableEntity: first-field length, BIT digit, address low byte and
            // address high byte.
            byte[] meat = new byte[4];
            // Data lines of the open table, each followed by a newline.
            StringBuilder stringBuilder = new();
            List<byte> dataLine = [];
            while (Length > Position)
            {
                // Reads one byte at a time; only LF or the end of the file ends a line, and a CR is
                // not kept in the text.
                byte[] buffer = new byte[1];
                count += base.Read(buffer, 0, buffer.Length);

                if (buffer[0] != 10)
                {
                    if (buffer[0] != 13)
                    {
                        dataLine.Add(buffer[0]);
                    }
                }
                // A line ends at LF or at the last byte of the file, so a final line without LF is
                // still processed.
                if (buffer[0] == 10 || Length <= Position)
                {
                    var line = Encoding.GetString(dataLine.ToArray());
                    // The pattern is not anchored, so any line containing "T" and a digit starts a
                    // new table, such as "T803_<03>" or "DATA T1".
                    Match match = RegexTarget().Match(line);
                    // Empty lines are added too, but they turn into empty fields that
                    // SplitTableData drops.
                    if (string.IsNullOrEmpty(line) || !match.Success)
                    {
                        stringBuilder.AppendLine(line);
                    }
                    else
                    {
                        List<string> arrayLine = [];
                        // Newlines become commas, so all of the open table's lines split as one
                        // field list.
                        arrayLine.AddRange(SplitTableData(stringBuilder.Replace(Environment.NewLine, ",").ToString()));
                        // With no fields, the builder is kept as is and no entity is made; this
                        // happens when only blank lines come before the first header.
                        if (arrayLine.Count > 0)
                        {
                            string value = string.Join(string.Empty, [.. arrayLine]);
                            byte[] bytes = Encoding.GetBytes(value);

                            // The field width comes from the first field only, so fields "0A",
                            // "1B", "2C" give a width of 2 and 6 data bytes.
                            meat[0] = Convert.ToByte(arrayLine[0].Length);
                            meat[1] = type;

                            // Address 256 gives 0 and 1; Convert.ToByte throws OverflowException
                            // once address reaches 65536.
                            meat[2] = Convert.ToByte(address % 256);
                            meat[3] = Convert.ToByte(address / 256);
                            address += bytes.Length;

                            var entity = new TableEntity(meat);
                            entity.Name = name;
                            entity.Type = strKey;
                            entity.Data.AddRange(bytes);
                            // Dictionary.Add throws ArgumentException when two headers share their
                            // first four characters.
                            list.Add(strKey, entity);

                            stringBuilder = new StringBuilder();
                        }

                        // The new header becomes the open table only at this point, after the
                        // previous table has been stored.
                        type = byte.Parse(match.Result("${BIT}"));
                        name = line;
                        // Header lines need at least four characters; a shorter one, such as "T1",
                        // makes Substring throw.
                        strKey = line.Substring(0, 4);
                        meat[0] = 0;
                        meat[1] = 0;
                        meat[2] = 0;
                        meat[3] = 0;
                    }

                    dataLine.Clear();
                }

            }
            // Stores the table still open at the end of the file, using the same field and
            // metadata layout.
            if (!string.IsNullOrEmpty(stringBuilder.ToString()))
            {
                List<string> arrayLine = [];
                arrayLine.AddRange(SplitTableData(stringBuilder.Replace(Environment.NewLine, ",").ToString()));
                if (arrayLine.Count > 0)
                {
                    string value = string.Join(string.Empty, [.. arrayLine]);
                    byte[] bytes = Encoding.GetBytes(value);

                    meat[0] = Convert.ToByte(arrayLine[0].Length);
                    meat[1] = type;
                    meat[2] = Convert.ToByte(address % 256);
                    meat[3] = Convert.ToByte(address / 256);

                    var entity = new TableEntity(meat);
                    entity.Type = strKey;
                    entity.Data.AddRange(bytes);
                    list.Add(strKey, entity);
                }
            }
            // Appends to the caller's collection without clearing it.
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
            List<string> arrayLine = [];
            List<byte> temp = [];
            // Groups Data into strings of Length bytes each; a trailing group shorter than Length
            // is not written.
            for (int i = 0; i <= entity.Data.Count - 1; i++)
            {
                temp.Add(entity.Data[i]);
                if (temp.Count == entity.Length)
                {
                    arrayLine.Add(Encoding.GetString(temp.ToArray()));
                    temp.Clear();

                    // Every 16th group ends a line and the rest take a comma, so 20 groups give a
                    // line of 16 and a line of 4.
                    if (arrayLine.Count % 16 == 0)
                    {
                        arrayLine[^1] += Environment.NewLine;
                    }
                    else
                    {
                        arrayLine[^1] += ",";
                    }
                }
            }

            // With Bit 8 and _count 3, the header is "T803_<03>"; Read takes BIT 8 from it and
            // "T803" as the key.
            Write(Encoding.GetBytes($"T{entity.Bit}{_count:D2}_<{_count:D2}>" + Environment.NewLine));

            string writeLine = string.Join(string.Empty, [.. arrayLine]);
            // Removes only the comma after the last group. When the group count is a multiple of
            // 16, the text ends in a newline instead, and the line below then adds an empty line.
            if (writeLine.EndsWith(","))
            {
                writeLine = writeLine[..^1];
            }

            Write(Encoding.GetBytes(writeLine));
            Write(Encoding.GetBytes(Environment.NewLine));
            // From 100 on, the key's first four characters repeat those of earlier tables; with
            // Bit 8, counts 10 and 100 both give "T810".
            _count++;
        }

        /// <summary>
        /// Splits on commas outside double quotes; quote marks toggle quoting and are dropped, and
        /// empty fields are skipped. For example, "A,B",C,,D gives A,B then C then D.
        /// </summary>
        private string[] SplitTableData(string line)
        {
            List<string> builder = [];
            string decoded = string.Empty;
            bool sepMode = false;
            while (!string.IsNullOrEmpty(line))
            {
                string comp = line.Substring(0, 1);
                switch (comp)
                {
                    case ",":
                        if (sepMode)
                        {
                            decoded += comp;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(decoded))
                            {
                                builder.Add(decoded);
                                decoded = string.Empty;
                            }
                        }
                        break;
                    case "\"":
                        sepMode = !sepMode;
                        break;
                    default:
                        decoded += comp;
                        break;
                }

                line = line.Remove(0, 1);
            }
            // Adds the last field, which has no trailing comma.
            if (!string.IsNullOrEmpty(decoded))
            {
                builder.Add(decoded);
            }
            return builder.ToArray();
        }

        /// <summary>
        /// T(?<BIT>\d{1}).*
        /// </summary>
        /// <returns></returns>
        [GeneratedRegex(@"T(?<BIT>\d{1}).*", RegexOptions.Compiled)]
        private static partial Regex RegexTarget();
    }
}
