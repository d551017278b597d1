/*
 * Declares the contract for a view model of a data recording dialog. It exposes editable reactive
 * inputs (file path, comment, sampling interval, creation date and record count) and read-only
 * flags that gate reading and editing. The same namespace also defines OutdoorMultiSingle, which
 * holds None plus ten history positions.
 */
using Reactive.Bindings;
using ServiceToolUart.Models;
using System;
using System.Reactive.Disposables;
using Reactive.Bindings.Extensions;

namespace ServiceToolUart.ViewModels
{
    public interface IRecordDataDialogViewModel
    {
        IParameter Parameter { get; set; }

        string Title { get; }

        string ActionButtonText { get; }

        string StatusText { get; }

        /// <summary>
        /// Uses the lighter ReactivePropertySlim, which has no validation, unlike the other inputs.
        /// </summary>
        ReactivePropertySlim<string> RunningText { get; set; }

        /// <summary>
        /// ファイル名
        /// </summary>
        ReactiveProperty<string> FilePath { get; set; }

        /// <summary>
        /// コメント
        /// </summary>
        ReactiveProperty<string> Comment { get; set; }

        ReactiveProperty<Interval> SamplingTime { get; set; }

        ReactiveProperty<DateTime> CreatedDate { get; set; }

        /// <summary>
        /// 測定モードなら読取件数固定、記録モードなら空欄を表示
        /// </summary>
        ReactiveProperty<string> RecordCount { get; set; }

        /// <summary>
        /// These flags are read-only, so consumers can observe them but only the implementation
        /// decides their values.
        /// </summary>
        ReadOnlyReactiveProperty<bool> CanRead { get; }

        ReadOnlyReactiveProperty<bool> CanEditComment { get; }

        ReadOnlyReactiveProperty<bool> CanEditSampling { get; }
        void ShowActionDialog();
    }

    /// <summary>
    /// Values are offset by one from the step count, so FiveTimeBefore is 6.
    /// </summary>
    public enum OutdoorMultiSingle
    {
        /// <summary>
        /// Zero is the default value of an unassigned enum field, so it stands for no selection.
        /// </summary>
        None = 0,
        Latest = 1,
        OneTimeBefore = 2,
        TwoTimeBefore = 3,
        ThreeTimeBefore = 4,
        FourTimeBefore = 5,
        FiveTimeBefore = 6,
        SixTimeBefore = 7,
        SevenTimeBefore = 8,
        EightTimeBefore = 9,
        NineTimeBefore = 10
    }
}
