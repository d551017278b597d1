/*
 * Holds two error count tables, one for codes 00 to 7F and one for 80 to FF. Each update method
 * fills one table by turning every data row into an ErrorCount.
 */
using System.Linq;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Documents;
using ServiceToolUart.Models.EEPROM;

namespace ServiceToolUart.ViewModels;

public class TabErrorCountDialogViewModel : ViewModel
{
    public ReactivePropertySlim<ErrorCount[]> ErrorCountFrom00To7F { get; set; } = new([]);

    public ReactivePropertySlim<ErrorCount[]> ErrorCountFrom80ToFF { get; set; } = new([]);

    public TabErrorCountDialogViewModel()
    {
    }

    public void UpdateErrorCount1(EepromDataSource eepromData)
    {
        // Replaces the whole array at once, so the grid receives a single change notification.
        ErrorCountFrom00To7F.Value = eepromData.DataSource.Select(rowdata => new ErrorCount(rowdata)).ToArray();
    }

    public void UpdateErrorCount2(EepromDataSource eepromData)
    {
        ErrorCountFrom80ToFF.Value = eepromData.DataSource.Select(rowdata => new ErrorCount(rowdata)).ToArray();
    }
}
