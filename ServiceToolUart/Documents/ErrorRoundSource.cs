namespace ServiceToolUart.Documents;

/// <summary>
/// 1台の室外機の異常（または通知）履歴の表です。行は<see cref="ErrorMultiSource"/>から号機ごとに取り出されます。
/// </summary>
public class ErrorRoundSource : EepromDataSource
{
    /// <summary>
    /// 選択している履歴の列（1：最新～10：9回前）
    /// </summary>
    public int ValueColumn { get; set; } = 1;

    /// <summary>
    /// CSVには項目名と選択している履歴の列を出力します。
    /// </summary>
    protected override IEnumerable<IEnumerable<string>> ExportRows =>
        DataSource.Select(row => row.Where((cell, column) => column == 0 || column == ValueColumn));
}
