/*
 * Drives a test-operation window that sends commissioning commands to indoor units and shows their
 * reported state. Initialize needs Parameter set beforehand. It builds one controller per possible
 * indoor unit, a command transfer over the shared Queue, the command engine and the animation set.
 * When operation recording is on, it also starts a background thread that once a second, if the
 * recorder's view buffer is ready, runs SetControlValue on the UI dispatcher. Button handlers
 * update the selected state of every enabled controller and send one command, while Save and Load
 * snapshot and reapply the units' actual states.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;
using ServiceToolUart.Models;

namespace ServiceToolUart.ViewModels
{
    public class TestOperationWindowViewModel : ViewModel
    {
        #region Properties

        public IParameter? Parameter { get; set; }

        private AbstractTransfer _transfer = null!;

        private CommissioningEngine _engine = null!;

        private IndicationItem[] _indications = null!;

        public ReactiveProperty<TestOparationControler[]> IndoorControlers { get; set; } = new(System.Array.Empty<TestOparationControler>());

        public ReactiveProperty<Visibility> IndoorControlersVisibility { get; set; } = new(Visibility.Collapsed);

        public ReactiveProperty<bool> LoadActionEnabled { get; set; } = new(false);

        public ReactiveProperty<bool> SaveActionEnabled { get; set; } = new(false);

        /// <summary>
        /// Passed to CommandTransfer in Initialize, so replacing this property afterwards does not
        /// change the queue the transfer holds.
        /// </summary>
        public Queue<byte[]> Queue { get; set; } = new();

        #endregion

        #region fields

        private AnimationManager _animationManager = null!;

        /// <summary>
        /// Holds the last unit count seen; while it matches the reported count, SetControlValue
        /// skips refreshing the enabled flags.
        /// </summary>
        private int IndoorCount { get; set; } = -1;

        private System.Threading.Thread _threadDraw = null!;

        /// <summary>
        /// Snapshot taken by SaveControlValue; it is empty when nothing is saved and after
        /// LoadControlValue applies it.
        /// </summary>
        private RemoteControlEntity[] RemoteControlEntities { get; set; } = System.Array.Empty<RemoteControlEntity>();

        #endregion

        public TestOperationWindowViewModel()
        {
        }


        public void Initialize()
        {
            // Controllers must exist before any polling, and the transfer and engine must exist
            // before a button handler can send.
            SetControlItem();
            _transfer = new CommandTransfer(Queue);
            _engine = new CommissioningEngine(Parameter!.GetConnectedEquipment());
            _animationManager = new AnimationManager();
            _animationManager.Load(true);

            if (Parameter!.IsOperationRecord)
            {
                Start();
            }

            // Nothing is saved yet, so only Save starts enabled; the two flags stay opposite
            // through every Save and Load.
            LoadActionEnabled.Value = false;
            SaveActionEnabled.Value = !LoadActionEnabled.Value;
        }

        #region Event

        public void ModeActionButtonClick(CommissioningMode mode)
        {
            try
            {
                // Selected state on enabled controllers is updated before sending, so it changes
                // even if the send throws; modes other than Fan, Cooling and Heat send nothing.
                SetAllControlMode(mode);
                switch (mode)
                {
                    case CommissioningMode.Fan:
                        _transfer.TransferData(_engine.CreateSendData(CommissioningCommand.FanMode));
                        break;
                    case CommissioningMode.Cooling:
                        _transfer.TransferData(_engine.CreateSendData(CommissioningCommand.CoolingMode));
                        break;
                    case CommissioningMode.Heat:
                        _transfer.TransferData(_engine.CreateSendData(CommissioningCommand.HeatingMode));
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }

        public void DriveActionButtonClick(Drive drive)
        {
            try
            {
                // Only ON and OFF send a command; any other Drive value just updates the selected
                // state.
                SetAllControlDrive(drive);

                switch (drive)
                {
                    case Drive.ON:
                        _transfer.TransferData(_engine.CreateSendData(CommissioningCommand.PowerONDrive));
                        break;
                    case Drive.OFF:
                        _transfer.TransferData(_engine.CreateSendData(CommissioningCommand.PowerOFFDrive));
                        break;
                }
            }
            catch (System.Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }

        public void TestActionButtonClick()
        {
            try
            {
                // A test drive also marks every enabled controller as switched on before the
                // command goes out.
                SetAllControlDrive(Drive.ON);
                _transfer.TransferData(_engine.CreateSendData(CommissioningCommand.TestDrive));
            }
            catch (System.Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }

        public void CommissioningButtonClick(CommissioningButtonClick click)
        {
            try
            {
                // Sends a per-unit command built from the click's unit number, action and mode,
                // without touching other controllers.
                _transfer.TransferData(_engine.CreateSendData(click.No, click.Action, click.Mode));
            }
            catch (System.Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }

        public void Close()
        {
            try
            {
                // Only recording mode started the polling thread, so only then is there one to
                // stop.
                if (Parameter!.IsOperationRecord)
                {
                    Stop();
                }
            }
            catch (System.Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }

        public void LoadControlValue()
        {
            // Entries whose unit number is beyond the current controller count are skipped. The
            // rest restore the selected mode and drive, and a command is resent only for units
            // whose saved mode is not None.
            RemoteControlEntities.Where((item) => item.No < IndoorControlers.Value.Length).Iterate((item) =>
            {
                var control = IndoorControlers.Value[item.No];
                control.SelectedState.Mode.Value = item.Mode;
                control.SelectedState.Drive.Value = item.Drive;

                if (item.Mode != CommissioningMode.None)
                {
                    _transfer.TransferData(_engine.CreateSendData(item.No, item.Drive, item.Mode));
                }
            });
            // The snapshot is single-use: it is cleared after loading, and Save becomes available
            // again.
            RemoteControlEntities = System.Array.Empty<RemoteControlEntity>();
            LoadActionEnabled.Value = false;
            SaveActionEnabled.Value = true;
        }

        public void SaveControlValue()
        {
            // Captures the actual, reported mode and drive of enabled controllers only, not what
            // the user last selected.
            RemoteControlEntities = IndoorControlers.Value.Where(x => x.IsEnable.Value).Select(x => new RemoteControlEntity(x.No, x.ActualState.Mode.Value, x.ActualState.Drive.Value)).ToArray();
            LoadActionEnabled.Value = true;
            SaveActionEnabled.Value = false;
        }
        #endregion //Event

        #region method

        private void SetControlItem()
        {
            // The array is sized to the equipment's maximum unit count; which slots are live is
            // decided later by the connection flags in SetControlValue.
            var count = Parameter!.GetConnectedEquipment().MaxIndoorUnits;
            IndoorControlers.Value = new TestOparationControler[count];
            for (int i = 0; i < count; i++)
            {
                IndoorControlers.Value[i] = new TestOparationControler(i);
            }
            IndoorControlersVisibility.Value = Visibility.Visible;
            // Indications of the TestOperation group drive both the displayed texts and the
            // actual-state updates.
            _indications = Parameter.Indications.GetIndicationCollection(IndicationGroup.TestOperation, "TestOperation").ToArray();
        }

        private void SetControlValue()
        {
            // Enabled flags are refreshed only when the reported unit count changes. Controller i
            // takes Indoors[i]'s connection flag, so Indoors must have an entry for every
            // controller.
            if (IndoorCount != Parameter!.UnitStatus.IndoorCount)
            {
                IndoorCount = Parameter.UnitStatus.IndoorCount;
                IndoorControlers.Value.Iterate((x, i) =>
                {
                    x.IsEnable.Value = Parameter.UnitStatus.Indoors[i].Connect.Value;
                });
            }
            // Indication Order is 1-based: Order 1 updates controller 0. Items for units beyond
            // the controller count or for disabled units are skipped.
            _indications.Where(x => x.Order <= IndoorControlers.Value.Length && IndoorControlers.Value[x.Order - 1].IsEnable.Value).Iterate(item =>
            {
                var control = IndoorControlers.Value[item.Order - 1];
                var values = Parameter.Analyzer.Analyze(item.Address, item.Type, item.SubParameter);
                // A display item formats the analyzed values with its composite format, shows the
                // text and applies any animation, then stops; value items update the actual state
                // instead.
                if (item.Title.IsKeyword("display"))
                {
                    var value = string.Format(null, item.CompositedFormat, values);
                    control.SetInformation(item.Name, value);
                    DrawAnimation(item, value, control);
                    return;
                }

                if (item.Title.IsKeyword("value"))
                {
                    if (item.Name.IsKeyword("mode"))
                    {
                        // Only the first analyzed value is used, converted to int and cast to the
                        // enum.
                        control.ActualState.Mode.Value = (CommissioningMode)System.Convert.ToInt32(values[0]);
                        return;
                    }

                    if (item.Name.IsKeyword("drive"))
                    {
                        control.ActualState.Drive.Value = (Drive)System.Convert.ToInt32(values[0]);
                        return;
                    }

                    if (item.Name.IsKeyword("unittype"))
                    {
                        control.UnitType.Value = (int)values[0];
                    }
                }
            });
        }

        private void Start()
        {
            // IsBackground lets the process exit without waiting for this polling loop.
            _threadDraw = new System.Threading.Thread(BackgroundWorkerMethod);
            _threadDraw.IsBackground = true;
            _threadDraw.Name = nameof(BackgroundWorkerMethod);
            _threadDraw.Priority = System.Threading.ThreadPriority.Normal;
            _threadDraw.Start();
        }

        private void Stop()
        {
            if (_threadDraw?.IsAlive == true)
            {
                // Interrupt raises ThreadInterruptedException in the loop when it is blocked
                // waiting, which ends the thread quietly.
                _threadDraw.Interrupt();
            }
        }

        private void BackgroundWorkerMethod()
        {
            try
            {
                while (true)
                {
                    // Polls once a second. Invoke is synchronous, so each UI update finishes
                    // before the next wait starts.
                    System.Threading.Tasks.Task.Delay(1000).Wait();
                    if (Parameter!.Recorder.ViewBuffer.UsingReady)
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(SetControlValue);
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch (System.Threading.ThreadInterruptedException)
            {

            }
            catch (System.Exception e)
            {
                // Any other failure is reported and ends polling; the loop is not restarted.
                this.RaiseExceptionMessage(e);
            }
        }

        private void SetAllControlMode(CommissioningMode mode)
        {
            IndoorControlers.Value.Where(x => x.IsEnable.Value).Iterate(x =>
            {
                x.SelectedState.Mode.Value = mode;
            });
        }

        private void SetAllControlDrive(Drive drive)
        {
            IndoorControlers.Value.Where(x => x.IsEnable.Value).Iterate(x =>
            {
                x.SelectedState.Drive.Value = drive;
            });
        }

        private void DrawAnimation(IndicationItem item, string value, TestOparationControler control)
        {
            // Nothing is drawn when the item has no animation name, the name is unknown, or no
            // motions match the value.
            if (string.IsNullOrEmpty(item.Animation))
            {
                return;
            }

            var animation = _animationManager.GetAnimation(item.Animation);
            if (animation == null)
            {
                return;
            }

            var motions = _animationManager.GetMotionCollection(animation, value);
            if (motions == null)
            {
                return;
            }

            // Only BackgroundColor motions are applied, each passed with the item's name to
            // SetForeground as a solid brush.
            motions.Iterate(entity =>
            {
                if (entity.Motion == Motion.BackgroundColor)
                {
                    control.SetForeground(item.Name, GetMediaBrush(entity.Value));
                }
            });
        }

        private System.Windows.Media.Color GetMediaColor(string htmlColor)
        {
            // FromHtml parses HTML color text, e.g. "#FF0000" gives A 255, R 255, G 0, B 0, which
            // is copied channel by channel into a WPF color.
            var color = System.Drawing.ColorTranslator.FromHtml(htmlColor);

            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        private System.Windows.Media.Brush GetMediaBrush(string htmlColor)
        {
            return new System.Windows.Media.SolidColorBrush(GetMediaColor(htmlColor));
        }
        #endregion
    }
}
