/*
 * Turns every row of an EEPROM data source into an operation history entry for a grid that starts
 * with one empty row.
 */
using System.Linq;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Documents;
using ServiceToolUart.Models.EEPROM;

namespace ServiceToolUart.ViewModels;

public class TabHistoryInformationDialogViewModel : ViewModel
{
    public ReactivePropertySlim<OperationHistoryInformation[]> GridDataItems { get; set; } = new([
        new()
    ]);

    public TabHistoryInformationDialogViewModel()
    {
    }

    public void UpdateData(EepromDataSource eepromData)
    {
        GridDataItems.Value = eepromData.DataSource.Select(rowdata => new OperationHistoryInformation(rowdata)).ToArray();
    }
}
