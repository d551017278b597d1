/*
 * Holds the rows of a system information grid and refills them from an EEPROM data source when
 * UpdateData is called.
 */
using Livet.Messaging.IO;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Documents;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models.EEPROM;
using ServiceToolUart.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;

namespace ServiceToolUart.ViewModels
{
    public class TabSystemInformationDialogViewModel : Livet.ViewModel
    {
        /// <summary>
        /// Starts with one default row, so the bound grid has an item before UpdateData first runs.
        /// </summary>
        public ReactivePropertySlim<SystemInformation[]> GridDataItems { get; set; } = new ReactivePropertySlim<SystemInformation[]>([new SystemInformation()]);

        public TabSystemInformationDialogViewModel()
        {
        }

        public void UpdateData(EepromDataSource eepromData)
        {
            var items = new List<SystemInformation>();
            // Converts each source row into a SystemInformation in order. An empty source results
            // in an empty grid.
            eepromData.DataSource.Iterate(rowdata =>
            {
                items.Add(new SystemInformation(rowdata));
            });

            // Replaces the whole array in one assignment, so bound views get a single change
            // notification.
            GridDataItems.Value = items.ToArray();
        }
    }
}
