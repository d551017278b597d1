/*
 * Prepares and fills the latest error tables for outdoor and indoor units. Initialize must run
 * first, after the Parameter dependency has been injected. It sizes both tables from the connected
 * equipment and keeps those counts for the update methods. Indoor data comes in rows of up to
 * eight columns and is numbered across the rows, while outdoor data is read column by column from
 * two rows.
 */
using System.Collections.Generic;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Documents;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using ServiceToolUart.Models.EEPROM;
using Unity;

namespace ServiceToolUart.ViewModels;

public class TabLatestErrorDialogViewModel : ViewModel
{
    [Dependency]
    public IParameter Parameter { get; set; }

    /// <summary>
    /// These defaults apply only until Initialize replaces them with the connected equipment's
    /// maximum unit counts.
    /// </summary>
    private int _outdoorCount = 5;
    private int _indoorCount = 128;
    private readonly int _maxIndoorColumnCount = 8;

    public ReactivePropertySlim<LatestError[]> OutdoorItems { get; set; } = new([]);

    public ReactivePropertySlim<LatestError[]> IndoorItems { get; set; } = new([]);

    public TabLatestErrorDialogViewModel()
    {
    }

    public void Initialize()
    {
        // Once both tables have entries, later calls keep the existing rows and counts.
        if (OutdoorItems.Value.Length != 0 && IndoorItems.Value.Length != 0)
        {
            return;
        }

        var equipment = Parameter.GetConnectedEquipment();
        _outdoorCount = equipment.MaxOutdoorUnits;
        _indoorCount = equipment.MaxIndoorUnits;
        var outdoorItems = new List<LatestError>();

        for (var i = 0; i < _outdoorCount; i++)
        {
            outdoorItems.Add(new LatestError());
        }

        OutdoorItems.Value = [.. outdoorItems];

        var indoorItems = new List<LatestError>();

        for (var i = 0; i < _indoorCount; i++)
        {
            // Indoor placeholders are numbered from 1 and have empty text, so the indoor table
            // shows every unit number before any data arrives.
            indoorItems.Add(new LatestError(i + 1, string.Empty));
        }

        IndoorItems.Value = [.. indoorItems];
    }

    public void UpdateIndoorData(EepromDataSource eepromData)
    {
        var items = new List<LatestError>();

        eepromData.DataSource.Iterate((rowdata, row) =>
        {
            rowdata.Iterate((data, col) =>
            {
                // Numbers cells across rows of eight columns, so row 2, column 3 becomes 3 + 1 + 2
                // × 8 = 20. Cells numbered above the indoor count are dropped.
                var count = col + 1 + (row * _maxIndoorColumnCount);

                if (count <= _indoorCount)
                {
                    items.Add(new LatestError(count, data));
                }
            });
        });

        IndoorItems.Value = [.. items];
    }

    public void UpdateOutdoorData(EepromDataSource eepromData)
    {
        var items = new List<LatestError>();

        for (var i = 0; i < _outdoorCount; i++)
        {
            // Row 0 and row 1 of the source supply the two values for outdoor unit i, so both rows
            // need at least _outdoorCount columns.
            items.Add(new LatestError(eepromData.DataSource[0][i], eepromData.DataSource[1][i]));
        }

        OutdoorItems.Value = [.. items];
    }
}
