/*
 * Backs a dialog that shows outdoor error data, either as two single tables that share a
 * selectable value number or as a multi table. SelectValueNo runs from 1 to 10. Each change pushes
 * the number into both ErrorRoundSource objects and every OutdoorErrorMulti row of the single
 * tables, and updates the label that names the selected entry. The single tables keep the source
 * passed to them, so a later selection change also reaches that source. The buttons step the
 * number and stop at the bounds, and the button enable states follow the same bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Livet;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Documents;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models.EEPROM;
using ServiceToolUart.Properties;

namespace ServiceToolUart.ViewModels;

public class TabOutdoorErrorMultiDialogViewModel : ViewModel
{
    private const int _minValueNo = 1;
    private const int _maxValueNo = 10;

    /// <summary>
    /// Enables the left button only while the selection is above 1.
    /// </summary>
    public ReadOnlyReactivePropertySlim<bool> LeftSingleButtonIsEnable =>
        SelectValueNo.Select(x => x > _minValueNo)
                     .ToReadOnlyReactivePropertySlim()
                     .AddTo(CompositeDisposable);

    /// <summary>
    /// Enables the right button only while the selection is below 10.
    /// </summary>
    public ReadOnlyReactivePropertySlim<bool> RightSingleButtonIsEnable =>
        SelectValueNo.Select(x => x < _maxValueNo)
                     .ToReadOnlyReactivePropertySlim()
                     .AddTo(CompositeDisposable);

    public ReactivePropertySlim<OutdoorErrorMulti[]> ErrorMultiSingle1 { get; set; } = new([
        new OutdoorErrorMulti()
    ]);

    public ReactivePropertySlim<OutdoorErrorMulti[]> ErrorMultiSingle2 { get; set; } = new([
        new OutdoorErrorMulti()
    ]);

    public ReactiveProperty<OutdoorErrorMulti[]> OutdoorErrorMulti { get; set; } = new([
        new OutdoorErrorMulti()
    ]);

    public ReactiveProperty<string> SelectDataCount { get; set; } = new(Resources.TabOutdoorMultiDialog_Latest);

    /// <summary>
    /// Starts at the lowest value number, which gives the Latest label.
    /// </summary>
    public ReactiveProperty<int> SelectValueNo { get; set; } = new(_minValueNo);

    public ReactiveProperty<bool> SingleRadioButtonValue { get; set; } = new(true);

    public ReactiveProperty<bool> MultiRadioButtonValue { get; set; } = new(false);

    /// <summary>
    /// These start as empty sources so that ChangeSelectValue can assign ValueColumn before any
    /// data has been loaded.
    /// </summary>
    private ErrorRoundSource ErrorRoundSingle1 { get; set; } = new();

    private ErrorRoundSource ErrorRoundSingle2 { get; set; } = new();

    public TabOutdoorErrorMultiDialogViewModel()
    {
        // ReactiveProperty passes its current value to a new subscriber, so ChangeSelectValue also
        // runs once here with value 1.
        SelectValueNo.Subscribe(x => ChangeSelectValue());
    }

    public void UpdateSingle1(ErrorRoundSource eepromData)
    {
        ErrorRoundSingle1 = eepromData;
        // The incoming source takes the current selection at once, so it matches the value number
        // already shown.
        ErrorRoundSingle1.ValueColumn = SelectValueNo.Value;
        var items = new List<OutdoorErrorMulti>();

        eepromData.DataSource.Iterate(rowdata =>
        {
            items.Add(new OutdoorErrorMulti(rowdata));
        });

        // New rows start at the current value number, so loading data does not reset what the user
        // selected.
        items.Iterate(x => x.ChangeSelectValue(SelectValueNo.Value));

        ErrorMultiSingle1.Value = [.. items];
    }

    public void UpdateSingle2(ErrorRoundSource eepromData)
    {
        ErrorRoundSingle2 = eepromData;
        ErrorRoundSingle2.ValueColumn = SelectValueNo.Value;
        var items = new List<OutdoorErrorMulti>();

        eepromData.DataSource.Iterate(rowdata =>
        {
            items.Add(new OutdoorErrorMulti(rowdata));
        });

        items.Iterate(x => x.ChangeSelectValue(SelectValueNo.Value));

        ErrorMultiSingle2.Value = [.. items];
    }

    public void UpdateOutdoorErrorMulti(EepromDataSource eepromData)
    {
        var items = new List<OutdoorErrorMulti>();

        eepromData.DataSource.Iterate(rowdata =>
        {
            items.Add(new OutdoorErrorMulti(rowdata));
        });

        // The multi table does not follow SelectValueNo and shows the rows as they were built.
        OutdoorErrorMulti.Value = [.. items];
    }

    public void IncimalSelectValueNo()
    {
        // Holds the value at 10, so the property is never raised past the upper bound.
        if (SelectValueNo.Value == _maxValueNo)
        {
            return;
        }

        SelectValueNo.Value++;
    }

    public void DecimalSelectValueNo()
    {
        // Holds the value at 1, the lower bound.
        if (SelectValueNo.Value == _minValueNo)
        {
            return;
        }

        SelectValueNo.Value--;
    }

    private void ChangeSelectValue()
    {
        ErrorRoundSingle1.ValueColumn = SelectValueNo.Value;
        ErrorRoundSingle2.ValueColumn = SelectValueNo.Value;
        ErrorMultiSingle1.Value.Iterate(x => x.ChangeSelectValue(SelectValueNo.Value));
        ErrorMultiSingle2.Value.Iterate(x => x.ChangeSelectValue(SelectValueNo.Value));

        // The number is cast to OutdoorMultiSingle and each named case picks its label. A number
        // that matches no case leaves SelectDataCount unchanged.
        switch ((OutdoorMultiSingle)SelectValueNo.Value)
        {
            case OutdoorMultiSingle.Latest:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_Latest;
                break;

            case OutdoorMultiSingle.OneTimeBefore:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_1timebefore;
                break;

            case OutdoorMultiSingle.TwoTimeBefore:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_2timebefore;
                break;

            case OutdoorMultiSingle.ThreeTimeBefore:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_3timebefore;
                break;

            case OutdoorMultiSingle.FourTimeBefore:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_4timebefore;
                break;

            case OutdoorMultiSingle.FiveTimeBefore:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_5timebefore;
                break;

            case OutdoorMultiSingle.SixTimeBefore:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_6timebefore;
                break;

            case OutdoorMultiSingle.SevenTimeBefore:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_7timebefore;
                break;

            case OutdoorMultiSingle.EightTimeBefore:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_8timebefore;
                break;

            case OutdoorMultiSingle.NineTimeBefore:
                SelectDataCount.Value = Resources.TabOutdoorMultiDialog_9timebefore;
                break;
        }
    }
}
