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
    private readonly SortedDictionary<int, ProductData> _rows = [];

    /// <summary>
    /// 表示定義のセクション名（"Outdoor"、"Indoor"）
    /// </summary>
    public string Section { get; set; } = string.Empty;

    /// <summary>
    /// 解析に使用するアナライザー
    /// </summary>
    public IProtocolAnalyzer Analyzer { get; set; } = null!;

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
    /// </summary>
    /// <param name="items">表示項目</param>
    public void SetItem(List<IndicationItem> items)
    {
        _rows.Clear();
        foreach (var item in items)
        {
            if (!_rows.TryGetValue(item.RowIndex, out var row))
            {
                row = new ProductData();
                _rows.Add(item.RowIndex, row);
            }

            var values = Analyzer.Analyze(item.Address, item.Type, item.SubParameter);
            row.SetData(string.Format(null, item.CompositedFormat, values), item.ColumnIndex);
        }
    }

    /// <inheritdoc/>
    public IEnumerator<ProductData> GetEnumerator() => _rows.Values.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
