/*
 * Turns the items of one display section into product rows, keyed and enumerated in ascending row
 * number. Each cell holds the formatted analysis result at the item's column. The first item seen
 * for each column decides that column's title and visibility on export, and the row-name
 * dictionary can rename a row from an item's name. AppendData writes a header of visible column
 * titles and the cells of the visible rows through EepromDataSource.AppendSheet.
 */
using System.Collections;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Models;

namespace ServiceToolUart.Documents;

/// <summary>
/// 製品情報の一覧です。指定セクションの表示項目を解析し、行番号ごとに1行の製品データを作成します。
/// </summary>
public sealed class ProductDataCollection : IEnumerable<ProductData>
{
    /// <summary>
    /// Rows are keyed by row number and sorted, so enumeration and CSV output follow row order
    /// whatever the item order.
    /// </summary>
    private readonly SortedDictionary<int, ProductData> _rows = [];

    /// <summary>
    /// 列番号ごとの最初の表示項目
    /// </summary>
    private readonly SortedDictionary<int, IndicationItem> _columns = [];

    /// <summary>
    /// 表示定義のセクション名（"Outdoor"、"Indoor"）
    /// </summary>
    public string Section { get; set; } = string.Empty;

    /// <summary>
    /// 解析に使用するアナライザー
    /// </summary>
    public IProtocolAnalyzer Analyzer { get; set; } = null!;

    /// <summary>
    /// 行の名前（表示項目の名前→表示する名前）
    /// </summary>
    public Dictionary<string, string> RowNameDictionary { get; } = [];

    /// <summary>
    /// 列の名前（表示項目のタイトル→表示する名前）
    /// </summary>
    public Dictionary<string, string> ColumnNameDictionary { get; } = [];

    /// <summary>
    /// 隠しモード。CSVには隠しモードで見える列（<see cref="IndicationItem.GetVisible"/>）だけを出力します。
    /// </summary>
    public bool HiddenMode { get; set; }

    /// <summary>
    /// 表示定義のセクションの項目から製品データを作成します。
    /// </summary>
    /// <param name="indications">表示定義</param>
    public void SetItem(IndicationCollection indications)
    {
        SetItem(indications.GetEntityBySection(Section)?.Items ?? []);
    }

    /// <summary>
    /// 表示項目から製品データを作成します。項目の行番号が製品データの行、列番号が列になります。
    /// 項目の名前が<see cref="RowNameDictionary"/>にある場合、その行の名前になります。
    /// </summary>
    /// <param name="items">表示項目</param>
    public void SetItem(List<IndicationItem> items)
    {
        // Both maps are emptied, so a repeated call starts over and earlier ProductData objects
        // are dropped.
        _rows.Clear();
        _columns.Clear();
        foreach (var item in items)
        {
            if (!_rows.TryGetValue(item.RowIndex, out var row))
            {
                row = new ProductData();
                _rows.Add(item.RowIndex, row);
            }

            // Items are not filtered by index here, unlike EepromDataSource, so every item is
            // analysed.
            var values = Analyzer.Analyze(item.Address, item.Type, item.SubParameter);
            row.SetData(string.Format(null, item.CompositedFormat, values), item.ColumnIndex);
            // TryAdd keeps the first item for each column, so later items in that column change
            // neither the header nor the visibility.
            _columns.TryAdd(item.ColumnIndex, item);
            // A null name in the dictionary is ignored; among the matching items in one row, the
            // last one sets the name.
            if (RowNameDictionary.TryGetValue(item.Name, out var rowName) && rowName is not null)
            {
                row.RowName = rowName;
            }
        }
    }

    /// <summary>
    /// シート名、列の名前、見える行をCSVファイルに追記します。
    /// </summary>
    /// <param name="filePath">CSVファイルパス</param>
    /// <param name="sheetName">シート名</param>
    public void AppendData(string filePath, string sheetName)
    {
        // Column visibility comes from the column's first item, checked against the current
        // HiddenMode.
        var columns = _columns.Where(x => x.Value.GetVisible(HiddenMode)).ToList();
        // A title with no entry, or a null entry, in ColumnNameDictionary is written as it is.
        var header = columns.Select(x => ColumnNameDictionary.GetValueOrDefault(x.Value.Title) ?? x.Value.Title);
        // Each visible row gives one cell per visible column, in ascending column order, so the
        // cells line up with the header.
        var rows = this.Where(row => row.Visible).Select(row => columns.Select(x => row.GetData(x.Key)));
        // The header goes first; AppendSheet adds the sheet-name line before it and a blank line
        // after the rows.
        EepromDataSource.AppendSheet(filePath, sheetName, [header, .. rows]);
    }

    /// <inheritdoc/>
    public IEnumerator<ProductData> GetEnumerator() => _rows.Values.GetEnumerator();

    /// <summary>
    /// The non-generic enumerator hands off to the generic one, so both give rows in ascending row
    /// number.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
