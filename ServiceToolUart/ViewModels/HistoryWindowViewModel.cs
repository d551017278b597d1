/*
 * Drives a history window that steps through recorded records. The injected Parameter supplies
 * RecordNo and MaxRecord. The derived properties turn the current record number into elapsed
 * minutes, a timestamp and its "G" text through Parameter.Recorder.ViewBuffer. The constructor
 * binds the left and right key commands to bounded changes of RecordNo. Initialize places the
 * window against its owner and sets it opaque. A RecordNo of -1 blocks stepping right and is what
 * IsOutRange reports.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Livet;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using Unity;

namespace ServiceToolUart.ViewModels;

/// <summary>
/// 履歴表示のみが格納された履歴ウィンドウのViewModel
/// </summary>
public class HistoryWindowViewModel : ViewModel
{
    /// <summary>
    /// パラメータ
    /// 最大レコード数
    /// </summary>
    public ReadOnlyReactiveProperty<int> MaxRecord => Parameter.MaxRecord.ToReadOnlyReactiveProperty(0);

    /// <summary>
    /// パラメータ
    /// レコード経過時間
    /// </summary>
    public ReadOnlyReactiveProperty<double> RecordCurrentTime => Parameter.RecordNo
        .Select(x => Parameter.Recorder.ViewBuffer.GetPassageTimeSpan(x).TotalMinutes)
        .ToReadOnlyReactiveProperty(0).AddTo(CompositeDisposable);

    /// <summary>
    /// パラメータ
    /// レコード時刻の時刻（時刻型）
    /// </summary>
    public ReadOnlyReactiveProperty<DateTime> RecordCurrentDateTime => Parameter.RecordNo
        .Select(x => Parameter.Recorder.ViewBuffer.GetHistoryTime(x))
        .ToReadOnlyReactiveProperty(DateTime.MinValue).AddTo(CompositeDisposable);

    /// <summary>
    /// パラメータ
    /// レコード時刻の時刻（文字列型）
    /// </summary>
    public ReadOnlyReactiveProperty<string> RecordCurrentDateTimeText => RecordCurrentDateTime
        .Select(x => x.ToString("G"))
        .ToReadOnlyReactiveProperty(string.Empty);

    /// <summary>
    /// Unity property injection replaces this default instance after construction, so the key
    /// handlers must read the property when they run rather than capture it.
    /// </summary>
    [Dependency]
    public IParameter Parameter { get; set; } = new Parameter();

    /// <summary>
    /// 画面不透明度
    /// </summary>
    public ReactiveProperty<double> ViewOpacity { get; set; } = Observable.Return(0d).ToReactiveProperty(1);

    /// <summary>
    /// 入力制限用フォーマットマスク
    /// </summary>
    public ReactiveProperty<string> NumericMask => Parameter.MaxRecord
            .Select(x => $"{{number:0-{x}}}")
            .ToReactiveProperty("{{number:  0- 0}");

    /// <summary>
    /// レコード移動下限判定
    /// </summary>
    public ReadOnlyReactivePropertySlim<bool> IsOutRange => Parameter.RecordNo
            .Select(x => x == -1)
            .ToReadOnlyReactivePropertySlim();

    /// <summary>
    /// 左方向移動キー処理中
    /// </summary>
    public ReactiveCommand LeftKeyDown { get; } = new ReactiveCommand();

    /// <summary>
    /// 右方向移動キー処理中
    /// </summary>
    public ReactiveCommand RightKeyDown { get; } = new ReactiveCommand();

    public HistoryWindowViewModel()
    {
        // Subscriptions go into CompositeDisposable, so they end when the view model is disposed.
        SetKeyCommand();
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="view">ビュー</param>
    public void Initialize(object view)
    {
        try
        {
            var window = (System.Windows.Window)view;
            // An unowned window is left where it is, and ViewOpacity is not changed.
            if (window.Owner == null) return;

            // Puts the window 48 units below the owner's top, with its right edge 8 units inside
            // the owner's right edge. For example, owner Left 100, owner width 800 and window
            // width 300 give Left 100 + 800 - 300 - 8 = 592.
            window.Top = window.Owner.Top + 48;
            window.Left = window.Owner.Left + window.Owner.ActualWidth - window.ActualWidth - 8;
            ViewOpacity.Value = 1.0;
        }
        catch (Exception e)
        {
            this.RaiseExceptionMessage(e);
        }
    }

    /// <summary>
    /// 左右キーに対するコマンドを設定
    /// </summary>
    protected void SetKeyCommand()
    {
        // The lambda reads Parameter only when a key fires, so it uses the instance Unity injected
        // and not the default one.
        LeftKeyDown.Subscribe(() =>
        {
            // Stops at record 0, so pressing left from 0 or from -1 leaves the number unchanged.
            if (Parameter.RecordNo.Value > 0) Parameter.RecordNo.Value -= 1;
        }).AddTo(CompositeDisposable);

        RightKeyDown.Subscribe(() =>
        {
            // Steps up to MaxRecord inclusive. With MaxRecord 10, RecordNo can reach 10 but not
            // 11, and a value of -1 is never moved.
            if (Parameter.RecordNo.Value != -1 && Parameter.RecordNo.Value < Parameter.MaxRecord.Value)
                Parameter.RecordNo.Value += 1;
        }).AddTo(CompositeDisposable);
    }
}
