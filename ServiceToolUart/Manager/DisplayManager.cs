/*
 * Loads display definitions from a text file into DisplaySetting objects, first decrypting the
 * file in memory when its name ends with "_". The public Read gets the bytes into one memory
 * stream. The stream overload collects section numbers from the "DISPLAY :" line, then rewinds the
 * stream for each number and calls the per-section overload. That overload finds the section
 * header, gathers offset and conversion lines on the way, and then parses position records until
 * an end marker. Every StreamReader here uses Encoding, which can be set directly or by name
 * through Charset.
 */
using System.Text;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Manager;

public class DisplayManager
{
    /// <summary>
    /// 文字コード
    /// </summary>
    public Encoding Encoding { get; set; } = Encoding.GetEncoding("Shift-JIS");

    /// <summary>
    /// 文字コード名
    /// </summary>
    /// <remarks>
    /// 旧仕様。文字コードに移行する予定
    /// </remarks>
    public string Charset
    {
        // Returns an empty string when Encoding is null, and otherwise the encoding's web name.
        get => this.Encoding?.WebName ?? string.Empty;
        // Setting a name replaces Encoding itself, so both properties describe the same encoding.
        set => this.Encoding = Encoding.GetEncoding(value);
    }

    /// <summary>
    /// 表示データを読み込む
    /// </summary>
    public DisplaySetting[] Read(string filePath)
    {
        MemoryStream? stream = null;
        // A name ending with "_", compared case-insensitively, holds encrypted data that is
        // decrypted before parsing; any other file is read as plain bytes.
        if (filePath.EndsWith("_", StringComparison.InvariantCultureIgnoreCase))
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (var memoryStream = new MemoryStream())
                {
                    // The buffer is sized to the whole file length, and the file is decrypted from
                    // it into memoryStream.
                    var values = new byte[Convert.ToInt32(fileStream.Length - 1) + 1];
                    fileStream.Read(values);
                    var util = new RijndaelManager();
                    util.Decrypt(memoryStream, values, "<decryption-key>");
                    // The decrypted bytes are copied into a new stream so they outlive the using
                    // blocks that dispose the file and decryption streams.
                    stream = new MemoryStream(memoryStream.ToArray());
                }
            }
        }
        else
        {
            stream = new MemoryStream(System.IO.File.ReadAllBytes(filePath));
        }

        // Both branches leave a stream that the parser reads from its start.
        stream.Seek(0, SeekOrigin.Begin);

        var settings = new List<DisplaySetting>();
        settings.AddRange(Read(stream));
        stream.Close();
        stream.Dispose();
        return settings.ToArray();
    }

    /// <summary>
    /// 表示データを読み込む
    /// </summary>
    private DisplaySetting[] Read(Stream stream)
    {
        var nos = new List<string>();
        var settings = new List<DisplaySetting>();
        using (var reader = new StreamReader(stream, this.Encoding))
        {
            while (!reader.EndOfStream)
            {
                var line = reader.ReadLine();
                // Only the first "DISPLAY :" line is used; from each entry on it that contains
                // "=", the text before the first "=" becomes a section number.
                if (line.IsKeyStart("DISPLAY :"))
                {
                    // 出力表示情報列挙行
                    foreach (var data in StringUtils.SplitSettingData(line!))
                    {
                        var index = data.IndexOf("=");
                        if (index > -1)
                        {
                            nos.Add(data.Substring(0, index));
                        }
                    }

                    break;
                }
            }

            foreach (var no in nos)
            {
                // Each section is searched from the start of the data, because the previous reader
                // has moved the position of the shared stream.
                stream.Seek(0L, SeekOrigin.Begin);
                var setting = this.Read(stream, no);
                // A section whose header is never found comes back as null and is left out, so the
                // result can hold fewer settings than there are numbers.
                if (setting != null)
                {
                    settings.Add(setting);
                }
            }
        }

        return settings.ToArray();
    }

    /// <summary>
    /// 表示データを読み込む
    /// </summary>
    private DisplaySetting Read(Stream stream,string no)
    {
        var title = string.Empty;
        var keyWord = "DISPLAY" + no;
        var canFind = false;
        var setting = new DisplaySetting();

        // A fresh reader over the rewound stream; it is not disposed here, which leaves the stream
        // open for the next section.
        var reader = new StreamReader(stream, this.Encoding);
        while (!reader.EndOfStream)
        {
            // 表示データタイトル
            var line = reader.ReadLine();
            // The title is the whole entry that starts with the number and "="; for no "2" this is
            // the entry "2=...", kept unchanged.
            if (line.IsKeyStart("DISPLAY :"))
            {
                foreach (var data in StringUtils.SplitSettingData(line!))
                {
                    if (data.IsKeyStart(no + "="))
                    {
                        title = data;
                        break;
                    }
                }

                if (title.IsNotEmpty())
                {
                    break;
                }
            }
        }

        // X座標オフセット
        int y_off = 100;
        // Until the line matching "DISPLAY" plus the number, X_OFF lines replace the threshold
        // (100 by default, the last one wins), and conversion headers are kept. These lines are
        // taken from anywhere in the file before the section, not only from this section.
        while (reader.EndOfStream == false)
        {
            var line = reader.ReadLine();
            if (line.IsKeyword(keyWord))
            {
                // 探していたタイトル発見
                canFind = true;
                break;
            }
            else if (line.IsKeyStart("X_OFF "))
            {
                // X座標オフセット
                y_off = int.Parse(line.AsSpan("X_OFF ".Length));
            }
            else if (DisplayConvert.CheckHeader(line))
            {
                // A conversion spans two lines: the trimmed header is the type and the following
                // line is the value.
                var type = line.Trim();
                var value = reader.ReadLine();
                setting.Converts.Add(new DisplayConvert(type, value));
            }
        }

        // Without the section header line no setting is built.
        if (!canFind)
        {
            return null;
        }

        setting.No = no;
        setting.Title = string.IsNullOrEmpty(title) ? keyWord : title;
        int x = 0;
        int y = 0;
        // Each line is split into tokens that are read as a run of records, until an end marker or
        // the end of the data.
        while (reader.EndOfStream == false)
        {
            var parameters = StringUtils.SplitSettingData(reader.ReadLine());
            bool complete = false;

            if (parameters.IsEmpty() == false)
            {
                for (int i = 0;i<= parameters.Count() - 1;i++)
                {
                    // Each number token is read as decimal first and, failing that, as hex.
                    if (!int.TryParse(parameters[i], out var x_next))
                    {
                        x_next = parameters[i].HexStringToInteger();
                    }

                    // Below the threshold, four tokens form a text record (X, Y, color, text), and
                    // its X and Y become the base for later data items. A negative color ends the
                    // section. At or above the threshold, three tokens form a data item placed
                    // relative to the last record.
                    if (x_next < y_off)
                    {
                        if (!int.TryParse(parameters[i + 2], out var color))
                        {
                            color = parameters[i + 2].HexStringToInteger();
                        }

                        if (color < 0)
                        {
                            complete = true;
                            break;
                        }
                        DisplayStyle style = new DisplayStyle() { X = x_next, Y = int.Parse(parameters[i + 1]), Color = color, Value = parameters[i + 3] };
                        x = style.X;
                        y = style.Y;
                        // 表示データ
                        setting.Format.Add(style);
                        // Together with the loop increment this consumes four tokens per text
                        // record.
                        i += 3;
                    }
                    else
                    {
                        // Example: with y_off 100 and a last record at X 10, Y 2, the token 105
                        // gives an item at X 15, Y 2 with Color 7.
                        var item = new DisplayStyle() { X = x_next + x - y_off, Y = y, Color = 7, Type = parameters[i + 1], Address = parameters[i + 2].HexStringToInteger() };
                        // Type "-1" with address 248 is stored as TimeStamp instead of in Data,
                        // and it ends the section.
                        if (string.Equals(item.Type, "-1") && item.Address == 248)
                        {
                            setting.TimeStamp = item;
                            complete = true;
                            break;
                        }
                        else if (string.Equals(item.Type, "196"))
                        {
                            // Type "196" is stored as "192".
                            item.Type = "192";
                        }
                        setting.Data.Add(item);
                        // Together with the loop increment this consumes three tokens per data
                        // item.
                        i += 2;
                    }
                }

                // The end marker stops both the token loop and the line loop, so the lines after
                // it are ignored.
                if (complete)
                {
                    break;
                }
            }
        }

        return setting;
    }
}
