/*
 * Backs the graph settings dialog, where the user edits the Y-axis range of a graph item and, in
 * operation-history mode, also the record range and the time axis. The constructor picks the
 * qualifying graph items and pairs each with its NumericYAxis. It binds the vertical values to the
 * selected item's current axis range and, in history mode, loads the horizontal values from the
 * first item's bottom axis and the category axis data. SetAxis is the confirm path: it validates,
 * writes the Y values onto the chart's axis objects, updates the bottom axis, fills Response in
 * history mode and asks the view to close. RestoreYAxis resets the vertical values from the
 * selected series' configured appearance, and validation errors are raised as ApplicationException
 * and shown as information messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

using Reactive.Bindings;
using Reactive.Bindings.Extensions;

using Infragistics.Controls.Charts;

using ServiceToolUart;
using ServiceToolUart.Entity;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;
using ServiceToolUart.Extensions;

using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.Messaging.Windows;

namespace ServiceToolUart.ViewModels {
    /// <summary>
    /// 表示画面のビューモデルです。
    /// </summary>
    public class GraphSettingDialogViewModel : ViewModel {
        /// <summary>
        /// Converts the highest record number into elapsed time from the view buffer, in seconds
        /// when SecMinNoIndex is 0 and in minutes otherwise, passed through RoundDown(1). The body
        /// is an expression, so each read builds a new projection over RecordNoMaximum that reads
        /// the current unit.
        /// </summary>
        public ReadOnlyReactivePropertySlim<double> RecordNoTimeMaximum => RecordNoMaximum.Select(x => {
            if(SecMinNoIndex.Value == 0)
                return Parameter.Recorder.ViewBuffer.GetPassageTimeSpan(x).TotalSeconds.RoundDown(1);
            else
                return Parameter.Recorder.ViewBuffer.GetPassageTimeSpan(x).TotalMinutes.RoundDown(1);
        })
        .ToReadOnlyReactivePropertySlim(0, mode: ReactivePropertyMode.Default)
        .AddTo(CompositeDisposable);
        /// <summary>
        /// Indication definitions from the parameter, used to decide which items get an editable Y
        /// axis and to restore default ranges.
        /// </summary>
        private IndicationCollection IndicationCollection;
        /// <summary>
        /// Item-name to Y-axis pairs from the caller; SetYAxis writes the edited values back into
        /// these axis objects.
        /// </summary>
        private KeyValuePair<string, NumericYAxis>[] YAxesCollection;
        /// <summary>
        /// Same conversion as RecordNoTimeMaximum, applied to RecordNoMinimum.
        /// </summary>
        public ReadOnlyReactivePropertySlim<double> RecordNoTimeMinimum => RecordNoMinimum.Select(x => {
            if(SecMinNoIndex.Value == 0)
                return Parameter.Recorder.ViewBuffer.GetPassageTimeSpan(x).TotalSeconds.RoundDown(1);
            else
                return Parameter.Recorder.ViewBuffer.GetPassageTimeSpan(x).TotalMinutes.RoundDown(1);
        })
        .ToReadOnlyReactivePropertySlim(0, mode: ReactivePropertyMode.Default)
        .AddTo(CompositeDisposable);
        /// <summary>
        /// Graph setting whose first item's BottomAxis is read in history mode and updated by
        /// SetAxis.
        /// </summary>
        private GraphSettingEntity Setting;
        /// <summary>
        /// Set only by SetAxis in operation-history mode after validation passes; stays null
        /// otherwise.
        /// </summary>
        public GraphRangeEntity Response { get; set; }
        /// <summary>
        /// Replaced by the constructor argument.
        /// </summary>
        public IParameter Parameter { get; set; } = new Parameter();
        /// <summary>
        /// 使用できる系列が存在するか
        /// </summary>
        public ReactivePropertySlim<Boolean> HasVerticlItem { get; set; } = new ReactivePropertySlim<Boolean>(true);
        /// <summary>
        /// Y軸の最小値
        /// </summary>
        public ReactiveProperty<Int32> VerticlMinimuValue { get; set; } = new ReactiveProperty<Int32>(0);
        /// <summary>
        /// Y軸の最大値
        /// </summary>
        public ReactiveProperty<Int32> VerticlMaximuValue { get; set; } = new ReactiveProperty<Int32>(1);
        /// <summary>
        /// Y軸の分割数
        /// </summary>
        public ReactiveProperty<Int32> VerticlDevidedInfo { get; set; } = new ReactiveProperty<Int32>(1);
        /// <summary>
        /// X軸の最小値
        /// </summary>
        public ReactivePropertySlim<Int32> HorizontalMinimuValue { get; set; } = new ReactivePropertySlim<Int32>(0);
        /// <summary>
        /// X軸の最大値
        /// </summary>
        public ReactivePropertySlim<Int32> HorizontalMaximuValue { get; set; } = new ReactivePropertySlim<Int32>(0);
        /// <summary>
        /// X軸のの分割数
        /// </summary>
        public ReactivePropertySlim<Int32> HorizontalDevidedInfo { get; set; } = new ReactivePropertySlim<Int32>(0);
        /// <summary>
        /// 履歴X軸の間隔
        /// </summary>
        public ReactivePropertySlim<String> HorizontalInterval { get; set; } = new ReactivePropertySlim<String>("");
        /// <summary>
        /// 履歴X軸のデータ数の最大値
        /// </summary>
        public ReactivePropertySlim<Int32> RecordNoMaximum { get; set; } = new ReactivePropertySlim<Int32>(1);
        /// <summary>
        /// 履歴X軸のデータ数の最小値
        /// </summary>
        public ReactivePropertySlim<Int32> RecordNoMinimum { get; set; } = new ReactivePropertySlim<Int32>(1);
        /// <summary>
        /// 履歴X軸のマスク
        /// </summary>
        public ReactivePropertySlim<String> RecordNoMask { get; set; } = new ReactivePropertySlim<String>("{{number:1-1}}");

        /// <summary>
        /// Selected graph item; once the constructor finds qualifying items, its changes drive the
        /// three vertical values.
        /// </summary>
        public ReactivePropertySlim<KeyValuePair<string, NumericYAxis>> SeriesNameItem { get; set; } = new ReactivePropertySlim<KeyValuePair<string, NumericYAxis>>();
        /// <summary>
        /// 0 means seconds and 1 means minutes, in the order of SecMinSource; starts at -1 and the
        /// constructor sets it to 0.
        /// </summary>
        public ReactivePropertySlim<Int32> SecMinNoIndex { get; set; } = new ReactivePropertySlim<Int32>(-1);
        public ReactivePropertySlim<KeyValuePair<DateTimeSteps, String>> SecMinNoItem { get; set; } = new ReactivePropertySlim<KeyValuePair<DateTimeSteps, String>>();
        public ReactivePropertySlim<KeyValuePair<String, NumericYAxis>[]> SeriesNameSource { get; set; } = new ReactivePropertySlim<KeyValuePair<String, NumericYAxis>[]>(new KeyValuePair<string, NumericYAxis>[] { });
        public KeyValuePair<DateTimeSteps, String>[] SecMinSource { get; } = new KeyValuePair<DateTimeSteps, String>[]
        {
            new KeyValuePair<DateTimeSteps, String>(DateTimeSteps.Second, Resources.GraphSettingDialog_Horizontall_Second),
            new KeyValuePair<DateTimeSteps, String>(DateTimeSteps.Minute, Resources.GraphSettingDialog_Horizontall_Minute)
        };

        /// <summary>
        /// Order matters here: the unit subscription is attached first, and SecMinNoItem is set
        /// before the horizontal values, so its rescaling acts on the old zeros and not on the
        /// loaded range.
        /// </summary>
        public GraphSettingDialogViewModel(GraphSettingEntity setting, CategoryXAxis categoryXAxis, KeyValuePair<String, NumericYAxis>[] yAxesCollection, IParameter parameter) {
            Setting = setting;
            YAxesCollection = yAxesCollection;
            Parameter = parameter;
            IndicationCollection = parameter.Indications;
            SecMinNoIndex.Value = 0;
            // Rescales the horizontal range when the unit changes: seconds multiply by 60, minutes
            // divide by 60 with truncation, so 5 min becomes 300 s and 90 s becomes 1 min. The
            // emission on subscribe runs while both values are still 0, so it leaves them at 0.
            SecMinNoItem.Subscribe((x) => {
                var isSecondsAxis = x.Key == DateTimeSteps.Second;
                HorizontalMinimuValue.Value = isSecondsAxis ? HorizontalMinimuValue.Value * 60 : HorizontalMinimuValue.Value / 60;
                HorizontalMaximuValue.Value = isSecondsAxis ? HorizontalMaximuValue.Value * 60 : HorizontalMaximuValue.Value / 60;
                // Makes the view re-read the time labels so they follow the new unit.
                RaisePropertyChanged(nameof(RecordNoTimeMaximum));
                RaisePropertyChanged(nameof(RecordNoTimeMinimum));
            });
            List<KeyValuePair<String, NumericYAxis>> collecion = new List<KeyValuePair<String, NumericYAxis>>();
            setting.Items.Iterate(item => {
                if(item.Series.Any(series => {
                    var indication = IndicationCollection.GetIndicationCollection(IndicationGroup.Graph, series.Section)
                                                         .FirstOrDefault(collection =>
                                                                                        collection.Name.IsKeyword(series.Name)
                                                                                        && collection.Order == series.Order);
                    // An item qualifies if any of its series has no matching graph indication,
                    // uses a custom axis or carries the History attribute.
                    return indication == null || indication.SeriesAppearance.UseCustomAxis || indication.HasGraphAttribute(GraphAttribute.History);
                })) {
                    // Finds the item's Y axis by keyword match on the name; Value is null when no
                    // key matches.
                    var yAxis = YAxesCollection.FirstOrDefault(x => x.Key.IsKeyword(item.Name)).Value;
                    var pair = new KeyValuePair<String, NumericYAxis>(item.Name, yAxis);
                    collecion.Add(pair);
                }
            });
            HasVerticlItem.Value = collecion.Count > 0;
            // The vertical properties are replaced with projections of the selected axis only when
            // an item qualifies. Otherwise they keep their defaults of 0, 1 and 1, which pass
            // CheckVerticalAxis.
            if(HasVerticlItem.Value) {
                SeriesNameSource.Value = collecion.ToArray();
                SeriesNameItem.Value = SeriesNameSource.Value[0];
                // The selection is set just before this, so each projection starts with the first
                // item's actual range.
                VerticlMaximuValue = SeriesNameItem.Select(x => (Int32)x.Value.ActualMaximumValue).ToReactiveProperty(mode: ReactivePropertyMode.Default).AddTo(CompositeDisposable);
                VerticlMinimuValue = SeriesNameItem.Select(x => (Int32)x.Value.ActualMinimumValue).ToReactiveProperty(mode: ReactivePropertyMode.Default).AddTo(CompositeDisposable);
                // Divisions are the actual span over the axis interval, truncated: range 0 to 100
                // with interval 25 gives 4.
                VerticlDevidedInfo = SeriesNameItem.Select(x => (Int32)((x.Value.ActualMaximumValue - x.Value.ActualMinimumValue) / x.Value.Interval)).ToReactiveProperty(1, mode: ReactivePropertyMode.Default).AddTo(CompositeDisposable);
            }
            // Builds a resource key from the recording interval and shows its localized text.
            HorizontalInterval.Value = L10n.Localize($"EnumItem_Interval_{Parameter.RecordSetting.Value.Interval}");
            if(Parameter.IsOperationHistory) {
                // The doubled braces produce literal braces, giving for example {number:1-500}
                // when the view buffer holds 501 records.
                RecordNoMask.Value = $"{{number:1-{Parameter.Recorder.ViewBuffer.Count - 1}}}";
                var axis = setting.Items[0].BottomAxis;
                // Graph data points behind the category axis; the first and last give the
                // horizontal time range.
                var source = categoryXAxis.ItemsSource.OfType<GraphData>().ToArray();
                // Set before the horizontal values below so the unit-change subscription rescales
                // zeros and not the loaded range.
                SecMinNoItem.Value = SecMinSource.First(x => x.Key == axis.DateTimeStep);
                RecordNoMinimum.Value = axis.ValidMinimum;
                RecordNoMaximum.Value = axis.ValidMaximum;
                var isSecondsAxis = axis.DateTimeStep == DateTimeSteps.Second;
                SecMinNoIndex.Value = isSecondsAxis ? 0 : 1;
                HorizontalMinimuValue.Value = Convert.ToInt32(isSecondsAxis ? source[0].XSecond : source[0].XMinute);
                HorizontalMaximuValue.Value = Convert.ToInt32(isSecondsAxis ? source[source.Length - 1].XSecond : source[source.Length - 1].XMinute);
                // Division count from the axis: 600 items with an actual interval of 60 gives 10.
                HorizontalDevidedInfo.Value = categoryXAxis.ItemsCount / (int)categoryXAxis.ActualInterval;
            }
        }
        /// <summary>
        /// Validates the vertical values and writes them onto the selected item's Y axis. A
        /// validation failure stops before any axis property changes and is shown as an information
        /// message.
        /// </summary>
        public void SetYAxis() {
            try {
                CheckVerticalAxis();
                var yAxis = YAxesCollection.FirstOrDefault(x => x.Key.IsKeyword(SeriesNameItem.Value.Key));
                yAxis.Value.MinimumValue = VerticlMinimuValue.Value;
                yAxis.Value.MaximumValue = VerticlMaximuValue.Value;
                // Integer interval: 0 to 100 in 3 divisions gives 33.
                yAxis.Value.Interval = (VerticlMaximuValue.Value - VerticlMinimuValue.Value) / VerticlDevidedInfo.Value;
            }
            catch(ApplicationException ex) {
                this.RaiseApplicationExceptionMessage(ex, "InformationMessage");
            }
            catch(Exception ex) {
                this.RaiseExceptionMessage(ex, "InformationMessage");
            }
        }
        /// <summary>
        /// Confirm action for the dialog. Y-axis changes are applied first when an item qualifies,
        /// and the window closes only when the check for the current mode succeeds.
        /// </summary>
        public void SetAxis() {
            if(HasVerticlItem.Value) SetYAxis();
            if(Parameter.IsOperationHistory) {
                try {
                    CheckHorizontalAxis();
                    // Turns the selected index back into a DateTimeSteps value through
                    // SecMinSource.
                    var dateTimeStep = SecMinSource.GetIndexItem(SecMinNoIndex.Value, new KeyValuePair<DateTimeSteps, string>()).Key;
                    var max = RecordNoMaximum.Value;
                    var min = RecordNoMinimum.Value;
                    var isSecondsAxis = dateTimeStep == DateTimeSteps.Second;
                    // Response times are in minutes: seconds are divided by 60 with truncation, so
                    // 150 s becomes 2.
                    var timeMax = dateTimeStep == DateTimeSteps.Second ? HorizontalMaximuValue.Value / 60 : HorizontalMaximuValue.Value;
                    var timeMin = isSecondsAxis ? HorizontalMinimuValue.Value / 60 : HorizontalMinimuValue.Value;
                    // Record range and unit go onto the first item's bottom axis, which the
                    // constructor reads back in history mode.
                    var bottomAxis = Setting.Items[0].BottomAxis;
                    bottomAxis.ValidMaximum = max;
                    bottomAxis.ValidMinimum = min;
                    bottomAxis.DateTimeStep = dateTimeStep;
                    Response = new GraphRangeEntity(
                        max, min, timeMax, timeMin, HorizontalDevidedInfo.Value, dateTimeStep);
                    Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
                }
                catch(ApplicationException ex) {
                    this.RaiseApplicationExceptionMessage(ex, "InformationMessage");
                }
                catch(Exception ex) {
                    this.RaiseExceptionMessage(ex, "InformationMessage");
                }
            }
            else {
                try {
                    // Repeats the vertical check so the window stays open when the values are
                    // invalid. SetYAxis has already shown the message, so the exception is not
                    // reported again here.
                    CheckVerticalAxis();
                    Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
                }
                catch(Exception) {

                }
            }
        }

        /// <summary>
        /// Resets the vertical values from the first entry of the indication entity named after the
        /// selected item. The configured range is used only when its minimum and maximum differ,
        /// and its default division count only when it is above 1; otherwise the current entries
        /// stay as they are.
        /// </summary>
        public void RestoreYAxis() {
            var indications = IndicationCollection.GetEntityByName(SeriesNameItem.Value.Key);
            var indication = indications.Items[0];
            var minimum = indication.SeriesAppearance.Minimum;
            var maximum = indication.SeriesAppearance.Maximum;
            var divideCount = indication.SeriesAppearance.DefaultDivide;
            if(minimum != maximum) {
                VerticlMinimuValue.Value = indication.SeriesAppearance.Minimum;
                VerticlMaximuValue.Value = indication.SeriesAppearance.Maximum;
                if(divideCount > 1) {
                    VerticlDevidedInfo.Value = divideCount;
                }
            }
        }

        #region Validationチェック
        /// <summary>
        /// Requires the minimum to be below the maximum and 1 to 8 divisions.
        /// </summary>
        private void CheckVerticalAxis() {
            if(VerticlMinimuValue.Value >= VerticlMaximuValue.Value) {
                throw new ApplicationException(Resources.GraphSettingDialog_Error_VMinMax);
            }

            if(VerticlDevidedInfo.Value < 1 || VerticlDevidedInfo.Value > 8) {
                throw new ApplicationException(Resources.GraphSettingDialog_Error_Vaxis);
            }
        }

        /// <summary>
        /// Requires a record range with the minimum below the maximum, 1 to 10 divisions, and a
        /// time range with the minimum below the maximum. They are checked in that order, so the
        /// first failure decides the message.
        /// </summary>
        private void CheckHorizontalAxis() {
            if(RecordNoMinimum.Value >= RecordNoMaximum.Value) {
                throw new ApplicationException(Resources.GraphSettingDialog_Error_RecordNo);
            }

            if(HorizontalDevidedInfo.Value < 1 || HorizontalDevidedInfo.Value > 10) {
                throw new ApplicationException(Resources.GraphSettingDialog_Error_Haxis);
            }

            if(HorizontalMinimuValue.Value >= HorizontalMaximuValue.Value) {
                throw new ApplicationException(Resources.GraphSettingDialog_Error_HMinMax);
            }
        }
        #endregion
    }
}
