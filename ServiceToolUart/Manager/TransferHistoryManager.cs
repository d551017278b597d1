/*
 * Reads and appends transfer history files whose layout comes from the "TransferHistory" template
 * loaded in the constructor. Each field index maps to a Field format that gives a property name
 * and a type. Read sets those properties on a builder by reflection from the split lines, and
 * Write reads the same properties from each history to fill the Body composite format.
 * GetRecommendedFileName builds a name from the template's date format and extension.
 */
using System.Globalization;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Manager;

/// <summary>
/// 通信履歴ファイルマネージャ
/// </summary>
public class TransferHistoryManager : AbstractTemplateManager
{
    public TransferHistoryManager(string templateFilePath)
    {
        // テンプレートが定義された設定ファイルを読み込んでおく
        this.LoadXml(templateFilePath);
    }

    /// <summary>
    /// 通信履歴ファイルを読み込む
    /// </summary>
    public IEnumerable<TransferHistory> Read(string filePath)
    {
        // Like the rest of this iterator, the check runs only when the result is enumerated; a
        // missing file yields nothing.
        if (!System.IO.File.Exists(filePath))
        {
            // ファイルがなかったら何もしない
            yield break;
        }

        // ファイルからテンプレートを読み込む
        var template = GetTemplate();
        // 追加予定の履歴を取りだす、ヘッダを読み飛ばす
        var lines = System.IO.File.ReadAllLines(filePath, template.Encoding).Skip(1);
        // The header line was skipped above, and each following line becomes one history.
        foreach (var line in lines)
        {
            // 区切り文字に応じて分割
            var builder = new TransferHistory.Builder();
            // Empty fields are kept so that each value stays on its own field index; they are not set.
            var values = line.Split(new[] { template.Separator}, StringSplitOptions.None);
            for (int i = 0; i < values.Length; i++) 
            {
                // Example: with separator ",", the line "a,,c" sets fields 0 and 2 and leaves
                // field 1 unset.
                if (values[i].Length == 0)
                {
                    continue;
                }
                // 保存シーケンス順にフィールドを取得する
                var field = template.Items.GetFormat(FormatArea.Field, i.ToString());
                // The field's Type guides ConvertValue, and its Value names the builder property
                // that is set by reflection.
                var value = ConvertValue(values[i], field.Type);
                // 追加予定の履歴にフィールドを付与していく
                builder.GetType().GetProperty(field.Value).SetValue(builder, value);
            }

            yield return builder.Build();
        }
    }

    /// <summary>
    /// 通信履歴ファイルを上書き保存する
    /// </summary>
    public void Write(string filePath, IEnumerable<TransferHistory> histories)
    {
        // ファイルからテンプレートを読み込む
        var template = GetTemplate();
        var nonExistence = !System.IO.File.Exists(filePath);
        using (var fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read))
        {
            // OpenOrCreate plus seeking to the end appends, so existing histories are kept;
            // FileShare.Read lets other readers open the file meanwhile.
            fileStream.Seek(0L, SeekOrigin.End);
            using (var writer = new StreamWriter(fileStream, template.Encoding))
            {
                // The header is written only when the file did not exist before opening, and it is
                // written as is, so any line break must be part of the header text.
                if (nonExistence)
                {
                    // ファイルの作成が必要なとき
                    var header = template.Items.GetFormatValue(FormatArea.Header);
                    writer.Write(header);
                }
                // データのフィールド数
                var fieldCount = template.Items.GetFormatValue(FormatArea.Body).Split(new[] { template.Separator }, StringSplitOptions.RemoveEmptyEntries).Length;
                // データ行のフォーマット
                var bodyFormat = template.Items.GetCompositeFormatFromValue(FormatArea.Body);
                // fieldCount is the number of non-empty pieces of the Body format split by the
                // separator; for example "{0},{1},{2}" with "," gives 3, so fields 0 to 2 are read
                // from each history. The lines are joined with nothing between them, so line
                // breaks come only from the Body format, and the file gets a single write.
                var buffer = histories.Select(source =>
                        Enumerable.Range(0, fieldCount) // 0 から count-1 までのインデックスを生成
                            .Select(i => template.Items.GetFormat(FormatArea.Field, i.ToString()))
                            .Select(fieldTemplate => ReflectionUtils.GetPropertyValue(fieldTemplate.Value, source))
                    )
                    .Select(args =>
                        string.Format(CultureInfo.InvariantCulture, bodyFormat, args.ToArray())
                    )
                    .Aggregate("", (acc, line) => acc + line);
                // 一括してファイル末尾に追記する
                writer.Write(buffer);
            }
        }
    }

    /// <summary>
    /// 発信日時からファイル名を取得する
    /// </summary>
    public string GetRecommendedFileName(DateTime sendDateTime)
    {
        var template = this.GetTemplate();
        // The date is formatted with the template's FileName as a custom format string, and the
        // extension is appended.
        return sendDateTime.ToString(template.FileName) + template.Extension;
    }

    private TemplateEntity GetTemplate()
    {
        return base.Templates.GetTemplate("TransferHistory");
    }
}
