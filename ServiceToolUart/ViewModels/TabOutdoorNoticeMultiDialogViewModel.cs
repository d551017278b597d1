/*
 * Backs a dialog that compares outdoor notice records, with two single-record row sets (left and
 * right), one multi-record row set, and a selection number from 1 to 10 that picks which entry the
 * single views show. The constructor subscribes to the selection, so every change runs
 * ChangeSelectValue. That method pushes the number into both stored ErrorRoundSource objects and
 * every row of both single sets, then updates the label. UpdateSingle1 and UpdateSingle2 replace
 * one side's source and rows, already set to the current selection. UpdateOutdoorErrorMulti
 * rebuilds the multi rows and applies no selection.
 */
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Documents;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models.EEPROM;
using ServiceToolUart.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using ErrorRoundSource = ServiceToolUart.Documents.ErrorRoundSource;

namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// 室外選択ビュー複数比較ViewModelクラス
    /// </summary>
    public class TabOutdoorNoticeMultiDialogViewModel : Livet.ViewModel
    {
        /// <summary>
        /// プロパティ：選択値No
        /// </summary>
        public ReactivePropertySlim<int> SelectValueNo { get; set; } = new ReactivePropertySlim<int>(_minValueNo);
        /// <summary>
        /// プロパティ：選択データ要件
        /// </summary>
        public ReactivePropertySlim<string> SelectDataCount { get; set; } = new ReactivePropertySlim<string>(Resources.TabOutdoorMultiDialog_Latest);

        /// <summary>
        /// プロパティ：左側単体データ
        /// </summary>
        public ReactivePropertySlim<OutdoorErrorMulti[]> NoticeMultiSingle1 { get; set; } = new ReactivePropertySlim<OutdoorErrorMulti[]>([new OutdoorErrorMulti()]);
        /// <summary>
        /// プロパティ：右側単体データ
        /// </summary>
        public ReactivePropertySlim<OutdoorErrorMulti[]> NoticeMultiSingle2 { get; set; } = new ReactivePropertySlim<OutdoorErrorMulti[]>([new OutdoorErrorMulti()]);
        /// <summary>
        /// プロパティ：複数データ
        /// </summary>
        public ReactivePropertySlim<OutdoorErrorMulti[]> OutdoorNoticeMulti { get; set; } = new ReactivePropertySlim<OutdoorErrorMulti[]>([new OutdoorErrorMulti()]);

        /// <summary>
        /// プロパティ：単体データ比較エリアのラジオボタンフラグ
        /// </summary>
        public ReactivePropertySlim<bool> SingleRadioButtonValue { get; set; } = new ReactivePropertySlim<bool>(true);
        /// <summary>
        /// プロパティ：複数データ比較エリアのラジオボタンフラグ
        /// </summary>
        public ReactivePropertySlim<bool> MultiRadioButtonValue { get; set; } = new ReactivePropertySlim<bool>(false);

        #region ---ReadOnlyReactiveProperty---

        /// <summary>
        /// プロパティ：＜ボタンの活性・非活性
        /// </summary>
        public ReadOnlyReactivePropertySlim<bool> LeftSingleButtonIsEnable => SelectValueNo.Select(x => x > _minValueNo).ToReadOnlyReactivePropertySlim().AddTo(CompositeDisposable);
        /// <summary>
        /// プロパティ：＞ボタンの活性・非活性
        /// </summary>
        public ReadOnlyReactivePropertySlim<bool> RightSingleButtonIsEnable => SelectValueNo.Select(x => x < _maxValueNo).ToReadOnlyReactivePropertySlim().AddTo(CompositeDisposable);
        #endregion

        /// <summary>
        /// フィールド：求めたいデータを選択する最小数
        /// </summary>
        private const int _minValueNo = 1;
        /// <summary>
        /// フィールド：求めたいデータを選択する最大数
        /// </summary>
        private const int _maxValueNo = 10;

        /// <summary>
        /// フィールド：左側単体データ
        /// </summary>
        ErrorRoundSource NoticeRoundSingle1 { get; set; } = new ErrorRoundSource();
        /// <summary>
        /// フィールド：右側単体データ
        /// </summary>
        ErrorRoundSource NoticeRoundSingle2 { get; set; } = new ErrorRoundSource();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TabOutdoorNoticeMultiDialogViewModel()
        {
            // ReactivePropertySlim sends its current value when subscribed by default, so
            // ChangeSelectValue runs once here with 1. It acts on the default ErrorRoundSource
            // objects and placeholder rows, which property initializers have created before this
            // body runs.
            SelectValueNo.Subscribe(_ =>
            {
                ChangeSelectValue();
            });
        }

        #region ---public---
        /// <summary>
        /// メッソド：左側単体データ更新
        /// </summary>
        /// <param name="eepromData"></param>
        public void UpdateSingle1(ErrorRoundSource eepromData)
        {
            // Keeps the caller's object, not a copy, so later selection changes write ValueColumn
            // into the same instance the caller passed in.
            NoticeRoundSingle1 = eepromData;
            // The new source has to match the current selection at once, because ChangeSelectValue
            // only runs again when the number changes.
            NoticeRoundSingle1.ValueColumn = SelectValueNo.Value;
            var items = new List<OutdoorErrorMulti>();
            // Wraps each row of the source in one OutdoorErrorMulti, keeping the source's order.
            // An empty source leaves the left side with an empty array.
            eepromData.DataSource.Iterate(rowdata =>
            {
                items.Add(new OutdoorErrorMulti(rowdata));
            });

            // Rows built here are not yet in NoticeMultiSingle1, so ChangeSelectValue has not
            // reached them. Without this loop they would show a different entry from the rest of
            // the view until the number next changes.
            items.Iterate(x =>
            {
                x.ChangeSelectValue(SelectValueNo.Value);
            });

            // Assigning a new array, rather than changing the old one, is what raises the change
            // notification to bound views.
            NoticeMultiSingle1.Value = items.ToArray();
        }
        /// <summary>
        /// メッソド：右側単体データ更新
        /// </summary>
        /// <param name="eepromData"></param>
        public void UpdateSingle2(ErrorRoundSource eepromData)
        {
            // Same steps as UpdateSingle1, applied to the right side's source and rows.
            NoticeRoundSingle2 = eepromData;
            NoticeRoundSingle2.ValueColumn = SelectValueNo.Value;
            var items = new List<OutdoorErrorMulti>();
            eepromData.DataSource.Iterate(rowdata =>
            {
                items.Add(new OutdoorErrorMulti(rowdata));
            });

            items.Iterate(x =>
            {
                x.ChangeSelectValue(SelectValueNo.Value);
            });

            NoticeMultiSingle2.Value = items.ToArray();
        }
        /// <summary>
        /// メッソド：複数データ更新
        /// </summary>
        /// <param name="eepromData"></param>
        public void UpdateOutdoorErrorMulti(EepromDataSource eepromData) 
        {
            // Multi rows get no ChangeSelectValue call, here or in ChangeSelectValue, so the
            // selection number has no effect on OutdoorNoticeMulti.
            var items = new List<OutdoorErrorMulti>();
            eepromData.DataSource.Iterate(rowdata =>
            {
                items.Add(new OutdoorErrorMulti(rowdata));
            });

            OutdoorNoticeMulti.Value = items.ToArray();
        }
        /// <summary>
        /// メッソド：選択データ移行＞
        /// </summary>
        public void IncimalSelectValueNo()
        {
            // Keeps the number at or below 10. This guard holds even when the bound button is not
            // disabled in time. For example, at 10 a call leaves the value unchanged and raises no
            // change.
            if (SelectValueNo.Value == _maxValueNo) return;
            SelectValueNo.Value += 1;
        }
        /// <summary>
        /// メッソド：選択データ前＜
        /// </summary>
        public void DecimalSelectValueNo()
        {
            // Keeps the number at or above 1. Without it, a call at 1 would set 0, and
            // ChangeSelectValue would push 0 into both sources and all rows.
            if (SelectValueNo.Value == _minValueNo) return;
            SelectValueNo.Value -= 1;
        }
        /// <summary>
        /// メッソド：選択データ状態の変更
        /// </summary>
        private void ChangeSelectValue()
        {
            // Both stored sources are updated even before any UpdateSingle call. In that case they
            // are the default instances from the initializers.
            NoticeRoundSingle1.ValueColumn = SelectValueNo.Value;
            NoticeRoundSingle2.ValueColumn = SelectValueNo.Value;
            // Reads the array currently held by each property, so rows replaced by a later
            // UpdateSingle call are reached through the new array.
            NoticeMultiSingle1.Value.Iterate(x =>
            {
                x.ChangeSelectValue(SelectValueNo.Value);
            });
            NoticeMultiSingle2.Value.Iterate(x =>
            {
                x.ChangeSelectValue(SelectValueNo.Value);
            });

            // The number is cast to OutdoorMultiSingle, and each listed member sets its matching
            // label. A number that matches none of the listed members takes the default branch and
            // leaves SelectDataCount as it was.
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
                default:
                    return;
            }
        }
        #endregion
    }
}
