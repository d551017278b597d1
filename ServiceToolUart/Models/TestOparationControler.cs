/*
 * Models one unit's test-operation panel: the mode and air speed the user selects, the status text
 * and colours shown, and the start, stop and test commands. The mode and air-speed buttons step
 * SelectedState through fixed cycles. Changes to the selected mode or air speed rerun
 * ChangeModeControl or ChangeAirSpeedControl, which look up the button caption in the localized
 * resource map and the mode colour in the palette, both by the enum's integer value. The start,
 * stop and test buttons set the drive state and publish a CommissioningButtonClick value carrying
 * this unit's number with the current mode and air speed. SetInformation and SetForeground let
 * callers place text and brushes by a key name.
 */
using Livet;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Media;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System.Collections.Generic;
using Livet.Messaging;
using ServiceToolUart.Properties;

namespace ServiceToolUart.Models
{
    /// <summary>
    /// One instance serves one panel, identified by the zero-origin No given to the constructor.
    /// </summary>
    public class TestOparationControler : NotificationObject, IDisposable
    {
        /// <summary>
        /// Holds the mode and air-speed subscriptions and the InformationText pipeline, so Dispose
        /// ends them together.
        /// </summary>
        private readonly CompositeDisposable _disposables = [];
        /// <summary>
        /// Colour strings indexed by the integer value of CommissioningMode, in the same order as
        /// the modes array in ChangeModeControl. A mode whose index is past the end keeps its
        /// current colour.
        /// </summary>
        private string[] _modeForeColor = ["#000000", "#0000FF", "#FF0000", "#000000", "#006060"];
        /// <summary>
        /// Maps fixed token names to localized button captions. ChangeModeControl and
        /// ChangeAirSpeedControl index it with their token arrays, so every token there must appear
        /// here.
        /// </summary>
        private readonly Dictionary<string, string> _resources = new()
        {
            {"MODE", Resources.TestOperationWindow_MODE },
            {"ON", Resources.TestOperationWindow_ON },
            {"OFF", Resources.TestOperationWindow_OFF },
            {"TEST", Resources.TestOperationWindow_TEST },
            {"NONE", Resources.TestOperationWindow_NONE },
            {"COOL", Resources.TestOperationWindow_COOL },
            {"HEAT", Resources.TestOperationWindow_HEAT },
            {"DRY", Resources.TestOperationWindow_DRY },
            {"FAN", Resources.TestOperationWindow_FAN },
            {"AIRSPEED", Resources.TestOperationWindow_AIRSPEED },
            {"AUTO", Resources.TestOperationWindow_AUTO },
            {"HIGH", Resources.TestOperationWindow_HIGH },
            {"MIDDLE", Resources.TestOperationWindow_MIDDLE },
            {"LOW", Resources.TestOperationWindow_LOW }
        };

        /// <summary>
        /// モードごとの表示色
        /// </summary>
        public string[] ModeForeColor
        {
            get => _modeForeColor;
            set
            {
                _modeForeColor = value;
                // Swapping the palette reapplies the colour for the current mode at once, without
                // waiting for a mode change.
                ChangeModeControl();
            }
        }

        /// <summary>
        /// 現在のテスト運転モードの状態
        /// </summary>
        public CommissioningStatus ActualState { get; set; } = new();
        /// <summary>
        /// 画面選択している次のテスト運転モードの状態
        /// </summary>
        public CommissioningStatus SelectedState { get; set; } = new();

        /// <summary>
        /// ユニット本数
        /// </summary>
        public ReactiveProperty<int> UnitType { get; set; } = new(0);

        #region LabelText変更通知プロパティ（Setterは不要)
        /// <summary>
        /// ラベル文字列
        /// </summary>
        public ReactivePropertySlim<string> LabelText { get; private set; } = new();
        #endregion

        #region Address変更通知プロパティ
        public ReactivePropertySlim<string> Address { get; set; } = new(string.Empty);
        #endregion

        #region UpperText変更通知プロパティ
        public ReactivePropertySlim<string> UpperText { get; set; } = new();
        #endregion

        #region LowerText変更通知プロパティ
        public ReactivePropertySlim<string> LowerText { get; set; } = new();
        #endregion

        #region InformationText変更通知プロパティ
        /// <summary>
        /// Joins the latest upper and lower text with a line break, for a two-line information
        /// display.
        /// </summary>
        public ReadOnlyReactiveProperty<string> InformationText =>
            UpperText.CombineLatest(LowerText, (x, y) => x + "\n" + y)
            .ToReadOnlyReactiveProperty(string.Empty)
            .AddTo(_disposables);
        #endregion

        #region ModeActionText変更通知プロパティ
        public ReactivePropertySlim<string> ModeActionText { get; set; } = new(Resources.TestOperationWindow_MODE);
        #endregion

        #region AirSpeedActionText変更通知プロパティ
        public ReactivePropertySlim<string> AirSpeedActionText { get; set; } = new(Resources.TestOperationWindow_AIRSPEED);
        #endregion

        /// <summary>
        /// 操作パネルが有効？
        /// </summary>
        public ReactivePropertySlim<bool> IsEnable { get; set; } = new(false);

        #region UpperForeground変更通知プロパティ
        public ReactivePropertySlim<Brush> UpperForeground { get; set; } = new();
        #endregion

        #region LowerForeground変更通知プロパティ
        public ReactivePropertySlim<Brush> LowerForeground { get; set; } = new();
        #endregion

        #region InformationBackground変更通知プロパティ
        public ReactivePropertySlim<Brush> InformationBackground { get; set; } = new();
        #endregion

        #region ModeActionForeground変更通知プロパティ
        public ReactivePropertySlim<Brush> ModeActionForeground { get; set; } = new();
        #endregion

        /// <summary>
        /// テスト運転操作時のイベント通知
        /// </summary>
        public ReactivePropertySlim<CommissioningButtonClick> CommissioningButtonClick { get; set; } = new();

        #region No
        /// <summary>
        /// 機器番号(0 Origin)
        /// </summary>
        public int No { get; private set; }
        #endregion

        /// <summary>
        /// Sets the label and default colours, then wires the selected-state subscriptions that
        /// keep the mode and air-speed captions current.
        /// </summary>
        public TestOparationControler(int no)
        {
            No = no;
            // The label is one-based while No is zero-based. For example, no = 0 shows "No.1".
            LabelText.Value = $"No.{No + 1}";

            // Colour names are parsed by System.Drawing.ColorTranslator, which accepts named
            // colours as well as hex strings.
            UpperForeground.Value = GetMediaBrush("Black");
            ModeActionForeground.Value = GetMediaBrush("Gray");

            // The mode button is drawn black only when the panel is enabled and no mode is
            // selected yet. In every other case it turns gray, until a mode change applies the
            // palette colour.
            IsEnable.Subscribe(x =>
            {
                // 無効から有効に変更になったとき
                if (x && SelectedState.Mode.Value == CommissioningMode.None)
                {
                    ModeActionForeground.Value = GetMediaBrush("Black");
                }
                else
                {
                    ModeActionForeground.Value = GetMediaBrush("Gray");
                }
            });


            // Keeps the mode caption and colour in line with the selected mode, whether it changes
            // from a button click or from outside.
            SelectedState.Mode.Subscribe(_ =>
            {
                ChangeModeControl();
            }).AddTo(_disposables);

            SelectedState.AirSpeed.Subscribe(_ =>
            {
                ChangeAirSpeedControl();
            }).AddTo(_disposables);
        }



        #region イベントリスナ
        /// <summary>
        /// Steps the selected mode None → Cool → Heat → Fan → Cool, so None is left on the first
        /// click and never returns.
        /// </summary>
        public void ModeActionButtonClick()
        {
            switch (SelectedState.Mode.Value)
            {
                case CommissioningMode.None:
                    SelectedState.Mode.Value = CommissioningMode.Cool;
                    break;
                case CommissioningMode.Cool:
                    SelectedState.Mode.Value = CommissioningMode.Heat;
                    break;
                case CommissioningMode.Heat:
                    SelectedState.Mode.Value = CommissioningMode.Fan;
                    break;
                case CommissioningMode.Fan:
                    SelectedState.Mode.Value = CommissioningMode.Cool;
                    break;
                // Any other mode, such as Dry, is left unchanged. The call below then only
                // refreshes its caption and colour.
                default:
                    break;
            }
            ChangeModeControl();
        }
        /// <summary>
        /// Steps air speed Auto → High → Middle → Low → Off → High. Auto is therefore reached only
        /// as a starting value, never by clicking.
        /// </summary>
        public void AirSpeedActionButtonClick()
        {
            switch (SelectedState.AirSpeed.Value)
            {
                case AirSpeed.Auto:
                    SelectedState.AirSpeed.Value = AirSpeed.High;
                    break;
                case AirSpeed.High:
                    SelectedState.AirSpeed.Value = AirSpeed.Middle;
                    break;
                case AirSpeed.Middle:
                    SelectedState.AirSpeed.Value = AirSpeed.Low;
                    break;
                case AirSpeed.Low:
                    SelectedState.AirSpeed.Value = AirSpeed.Off;
                    break;
                case AirSpeed.Off:
                    SelectedState.AirSpeed.Value = AirSpeed.High;
                    break;
                default:
                    break;
            }

            ChangeAirSpeedControl();
        }

        /// <summary>
        /// テスト運転操作ボタン押下（運転）
        /// </summary>
        public void OnActionButtonClick()
        {
            SelectedState.Drive.Value = Drive.On;
            // The published value carries this panel's number, so one listener can tell which
            // unit's button was pressed.
            CommissioningButtonClick.Value = new CommissioningButtonClick(No, CommissioningButtonAction.On, SelectedState.Mode.Value, SelectedState.AirSpeed.Value);
        }

        /// <summary>
        /// テスト運転操作ボタン押下（停止）
        /// </summary>
        public void OffActionButtonClick()
        {
            SelectedState.Drive.Value = Drive.Off;
            CommissioningButtonClick.Value = new CommissioningButtonClick(No, CommissioningButtonAction.Off, SelectedState.Mode.Value, SelectedState.AirSpeed.Value);
        }

        /// <summary>
        /// テスト運転操作ボタン押下（テスト運転）
        /// </summary>
        public void TestActionButtonClick()
        {
            // The test command also marks the drive as On. Only the action in the published value
            // tells it apart from a normal start.
            SelectedState.Drive.Value = Drive.On;
            CommissioningButtonClick.Value = new CommissioningButtonClick(No, CommissioningButtonAction.Test, SelectedState.Mode.Value, SelectedState.AirSpeed.Value);
        }
        #endregion

        /// <summary>
        /// 情報表示のテキストを設定
        /// </summary>
        /// <param name="key">View上でキーとして使うトークン名</param>
        /// <param name="value">設定内容</param>
        public void SetInformation(string key, string value)
        {
            // Keys other than address, upper and lower are ignored, and the current texts are left
            // as they are.
            if (key.IsKeyword("address"))
            {
                Address.Value = value;
            }
            else if (key.IsKeyword("upper"))
            {
                UpperText.Value = value;
            }
            else if (key.IsKeyword("lower"))
            {
                LowerText.Value = value;
            }
        }

        /// <summary>
        /// 表示テキストの色を設定
        /// </summary>
        /// <param name="key">View上でキーとして使うトークン名</param>
        /// <param name="brush">設定内容</param>
        public void SetForeground(string key, Brush brush)
        {
            // Only upper and lower are accepted. Any other key leaves both brushes unchanged.
            if (key.IsKeyword("upper"))
            {
                UpperForeground.Value = brush;
            }
            else if (key.IsKeyword("lower"))
            {
                LowerForeground.Value = brush;
            }
        }

        #region IDisposable Support
        public void Dispose()
        {
            _disposables.Dispose();
        }
        #endregion

        #region Method
        /// <summary>
        /// Uses the selected mode's integer value as an index into both the token array and the
        /// palette. The enum order must therefore match NONE, COOL, HEAT, DRY, FAN.
        /// </summary>
        private void ChangeModeControl()
        {
            string[] modes = ["NONE", "COOL", "HEAT", "DRY", "FAN"];

            var index = (int)SelectedState.Mode.Value;
            // Each lookup is bounds-checked on its own, so a shorter palette still updates the
            // caption while the colour stays as before.
            if (index < modes.Length)
            {
                ModeActionText.Value = _resources[modes[index]];
            }
            if (index < _modeForeColor.Length)
            {
                ModeActionForeground.Value = GetMediaBrush(_modeForeColor[index]);
            }
        }

        /// <summary>
        /// Picks the air-speed caption by the enum's integer value, read against the AUTO, HIGH,
        /// MIDDLE, LOW order.
        /// </summary>
        private void ChangeAirSpeedControl()
        {
            string[] speeds = ["AUTO", "HIGH", "MIDDLE", "LOW"];

            // Off is shown with its own text; other values past Low leave the last text showing.
            var index = (int)SelectedState.AirSpeed.Value;
            if (SelectedState.AirSpeed.Value == AirSpeed.Off)
            {
                AirSpeedActionText.Value = _resources["OFF"];
            }
            else if (index < speeds.Length)
            {
                AirSpeedActionText.Value = _resources[speeds[index]];
            }
        }

        /// <summary>
        /// Converts a colour string from System.Drawing to the WPF Color type, copying alpha, red,
        /// green and blue unchanged.
        /// </summary>
        private Color GetMediaColor(string htmlColor)
        {
            var color = System.Drawing.ColorTranslator.FromHtml(htmlColor);
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Builds a new solid brush for each call, so each caller gets its own instance.
        /// </summary>
        private Brush GetMediaBrush(string htmlColor)
        {
            return new SolidColorBrush(GetMediaColor(htmlColor));
        }
        #endregion
    }
}
