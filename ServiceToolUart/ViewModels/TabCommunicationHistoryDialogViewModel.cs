/*
 * Shows transmit and receive communication history in a grid. The grid starts with two empty rows,
 * and UpdateData replaces them with one row per data row.
 */
using System.Collections.Generic;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Documents;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models.EEPROM;
using ServiceToolUart.Properties;

namespace ServiceToolUart.ViewModels;

public class TabCommunicationHistoryDialogViewModel : ViewModel
{
    /// <summary>
    /// Two placeholder rows keep the headers visible before any data has been loaded.
    /// </summary>
    public ReactivePropertySlim<CommunicationHistory[]> GridDataItems { get; set; } = new([
        new CommunicationHistory() { Header = Resources.TabCommunicationHistoryDialog_Transmit },
        new CommunicationHistory() { Header = Resources.TabCommunicationHistoryDialog_Receive }
    ]);

    public TabCommunicationHistoryDialogViewModel()
    {
    }

    public void UpdateData(EepromDataSource eepromData)
    {
        var items = new List<CommunicationHistory>();

        // Builds one CommunicationHistory for each data row, in source order.
        eepromData.DataSource.Iterate(rowdata =>
        {
            items.Add(new CommunicationHistory(rowdata));
        });

        // The first two rows are relabelled as transmit and receive, so the data source must have
        // at least two rows or the list indexer throws.
        items[0].Header = Resources.TabCommunicationHistoryDialog_Transmit;
        items[1].Header = Resources.TabCommunicationHistoryDialog_Receive;

        GridDataItems.Value = [.. items];
    }
}
