/*
 * Builds a grid of strings for one sheet. Each item of the named section is analysed against the
 * EEPROM dump and formatted into the cell at its row and column, growing rows and cells as needed,
 * while the item's links are collected per row. After filling, all rows are padded to the width of
 * the widest row. AppendData writes the grid, or a subclass's ExportRows view of it, to CSV
 * through AppendSheet, which ProductDataCollection also uses.
 */
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Documents;

/// <summary>
/// EEPROM情報の1シート分の表です。指定セクションの表示項目を解析し、項目の行番号・列番号のセルに書式化した値を置きます。
/// </summary>
public class EepromDataSource
{
    /// <summary>
    /// 行ごとの表示項目のリンク
    /// </summary>
    private readonly List<List<string>> _links = [];

    /// <summary>
    /// 解析に使用するアナライザー
    /// </summary>
    public ProtocolAnalyzer Analyzer { get; set; } = null!;

    /// <summary>
    /// 表示定義のセクション名
    /// </summary>
    public string Section { get; set; } = string.Empty;

    /// <summary>
    /// 表の行（各行はセルの文字列）
    /// </summary>
    public List<List<string>> DataSource { get; set; } = [];

    /// <summary>
    /// CSVに出力する行
    /// </summary>
    protected virtual IEnumerable<IEnumerable<string>> ExportRows => DataSource;

    /// <summary>
    /// 表示定義のセクションの項目から表を作成します。
    /// </summary>
    /// <param name="indication">表示定義</param>
    /// <param name="eeprom">EEPROMダンプのバッファ</param>
    /// <param name="cycle">サイクルフレームのバッファ（項目はEEPROMダンプから読むため使用しません。サイクルフレームの値はアナライザーのユニット状態から得られます）</param>
    /// <remarks>
    /// 行番号・列番号のない項目（ポインタなど）はセルを持ちません。解析後もアナライザーはEEPROMダンプのバッファを参照します（ポインタの解析のため）。
    /// </remarks>
    public void SetItem(IndicationCollection indication, DrawingBuffer eeprom, DrawingBuffer cycle)
    {
        // A new list is assigned rather than cleared, so a grid handed out earlier keeps its old
        // rows.
        DataSource = [];
        _links.Clear();
        // EEPROMダンプはバイト単位のデータです。
        Analyzer.DrawingBuffer = eeprom;
        // The analyzer keeps this buffer and flag after SetItem returns, which the remarks rely on
        // for later pointer analysis.
        Analyzer.EepromRecovering = true;
        // A missing section gives no items and an empty table.
        foreach (var item in indication.GetEntityBySection(Section)?.Items ?? [])
        {
            // Items with a negative row or column are skipped before analysis, so they are never
            // analysed here.
            if (item.RowIndex < 0 || item.ColumnIndex < 0)
            {
                continue;
            }
            // _links is grown in step with DataSource, so ContainsLink can index both by the same
            // row number.
            while (DataSource.Count <= item.RowIndex)
            {
                DataSource.Add([]);
                _links.Add([]);
            }
            var row = DataSource[item.RowIndex];
            // For example, an item at column 3 in an empty row adds four empty cells, columns 0 to
            // 3.
            while (row.Count <= item.ColumnIndex)
            {
                row.Add(string.Empty);
            }

            // A later item at the same row and column overwrites the text, but the links of both
            // items stay on the row.
            row[item.ColumnIndex] = string.Format(null, item.CompositedFormat, Analyzer.Analyze(item.Address, item.Type, item.SubParameter));
            _links[item.RowIndex].AddRange(item.Links);
        }

        // 全ての行を同じ列数にそろえる。
        var columns = DataSource.Max(row => (int?)row.Count) ?? 0;
        // Rows of 2 and 5 cells both end with 5; for an empty table, columns is 0 and nothing is
        // added.
        DataSource.Iterate(row => row.AddRange(Enumerable.Repeat(string.Empty, columns - row.Count)));
    }

    /// <summary>
    /// 行の表示項目が指定したリンクを持つかどうかを返します。
    /// </summary>
    /// <param name="rowIndex">行番号</param>
    /// <param name="link">リンク（"single1"など）</param>
    /// <returns>持つ場合はtrue</returns>
    public bool ContainsLink(int rowIndex, string link) => rowIndex < _links.Count && _links[rowIndex].Contains(link);

    /// <summary>
    /// シート名に続けて表をCSVファイルに追記します。
    /// </summary>
    /// <param name="filePath">CSVファイルパス</param>
    /// <param name="sheetName">シート名</param>
    public void AppendData(string filePath, string sheetName) => AppendSheet(filePath, sheetName, ExportRows);

    /// <summary>
    /// シート名の行、表の行、空行をCSVファイルに追記します。セルはダブルクォートで囲みます（nullは空のセル）。
    /// </summary>
    internal static void AppendSheet(string filePath, string sheetName, IEnumerable<IEnumerable<string>> rows)
    {
        // A cell a"b becomes "a""b", and a null cell becomes an empty quoted pair.
        static string Quote(string? cell) => "\"" + cell?.Replace("\"", "\"\"") + "\"";

        // AppendAllLines creates the file if needed; each sheet is its name line, one line per
        // row, then a blank line that separates it from the next sheet.
        System.IO.File.AppendAllLines(filePath, [Quote(sheetName), .. rows.Select(row => string.Join(",", row.Select(Quote))), string.Empty]);
    }
}
