/*
 * Reorders the inherited history grid so the newest record comes first, leaving the item-name
 * column in place.
 */
namespace ServiceToolUart.Documents;

/// <summary>
/// 室外機の異常（または通知）履歴の表です。列0が項目名、列1～10が履歴の記録位置ごとの値です。
/// </summary>
public class ErrorMultiSource : EepromDataSource
{
    /// <summary>
    /// 履歴の記録数
    /// </summary>
    private const int HistoryCount = 10;

    /// <summary>
    /// 履歴の列を最新（ポインタの位置）から古い順に並べ替えます。
    /// </summary>
    /// <param name="pointer">最新の記録位置（1～10）</param>
    /// <remarks>
    /// 記録位置は1から10へ順に書き込まれ、10の次は1に戻ります。ポインタ3の場合、列は3, 2, 1, 10, 9, …, 4の順になります。
    /// </remarks>
    public void SortColumn(int pointer)
    {
        // With pointer 1, the order is 1, 10, 9, … 2; adding HistoryCount keeps the operand of %
        // non-negative for pointers from 1 to 10.
        var order = Enumerable.Range(0, HistoryCount).Select(i => (pointer - 1 - i + HistoryCount) % HistoryCount + 1).ToArray();
        // Missing columns become empty cells, so each named row ends up with 11 cells.
        DataSource = DataSource
            .Select(row => row.Take(1).Concat(order.Select(column => column < row.Count ? row[column] : string.Empty)).ToList())
            .ToList();
    }
}
