/*
 * Runs one data collection over UART in a progress dialog and saves the result to a file. The
 * constructor builds a collector for the chosen CollectMode, copies the record and serial settings
 * onto it, subscribes to its events and then starts it, so the work begins as soon as the view
 * model exists. Collector events update the bindable progress and status text. Completion,
 * timeout, cancel and error each stop the collector and close the window through the messenger.
 * Response is set to true only when recovered data has been written.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Text;
using System.Windows;
using Livet;
using Livet.Messaging;
using Livet.Messaging.Windows;
using Reactive.Bindings;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controller;
using ServiceToolUart.Extensions;
using ServiceToolUart.Measurement;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;

namespace ServiceToolUart.ViewModels;

public class EepromProgressDialogViewModel : ViewModel
{
    /// <summary>
    /// Created once in the constructor and kept for the dialog's lifetime, so every event handler
    /// and CancelButtonClick act on the same collector.
    /// </summary>
    private readonly AbstractCollector collector;

    /// <summary>
    /// Parsed lazily on first use and then cached, so the localized format is parsed at most once
    /// per dialog.
    /// </summary>
    private CompositeFormat? _compositeFormatForStatus;
    public IParameter Parameter { get; set; }

    [Browsable(false)]
    public CollectMode CollectMode { get; set; }

    [Browsable(false)]
    public string CollectTarget
    {
        get
        {
            // Error mode reuses the EEPROM label, and an unrecognised mode yields an empty string,
            // which also ends up in the title and status texts.
            return CollectMode switch
            {
                CollectMode.Eeprom => Resources.EepromProgressDialog_EEPROM,
                CollectMode.Product => Resources.EepromProgressDialog_Product,
                CollectMode.Error => Resources.EepromProgressDialog_EEPROM,
                _ => "",
            };
        }
    }

    [Browsable(false)]
    public int ProgressOffset
    {
        get
        {
            // Added to the zero-based block numbers reported by the collector in EEPROM and Error
            // modes, so a collector reporting blocks 0 to 9 is shown as 1 to 10.
            return CollectMode switch
            {
                CollectMode.Eeprom => 1,
                CollectMode.Error => 1,
                _ => 0,
            };
        }
    }

    [Browsable(false)]
    public UartController UartController { get; set; }

    [Browsable(false)]
    public AbstractScrutineer Scrutineer { get; set; }

    public string Title { get; }
    public string FilePath { get; set; }

    /// <summary>
    /// Stays false unless RecoverCompleted runs, so the caller can tell a saved result apart from a
    /// cancel, timeout or error close.
    /// </summary>
    public bool Response { get; set; }

    /// <summary>
    /// Holds a fraction from 0 to 1, not a percentage, and is null until the first progress event
    /// arrives.
    /// </summary>
    public ReactivePropertySlim<double?> ProgressValue { get; set; } = new();

    /// <summary>
    /// Starts as the unformatted resource text and is replaced by the formatted running message
    /// once the collector reports ProcessState.Start.
    /// </summary>
    public ReactivePropertySlim<string> StatusText { get; set; } = new(Resources.EepromProgressDialog_RunningMessage);

    private CompositeFormat CompositeFormatForStatus
    {
        get
        {
            _compositeFormatForStatus ??= CompositeFormat.Parse(L10n.Localize("EepromProgressDialog_ReceivingMessage"));

            return _compositeFormatForStatus;
        }
    }

    private CompositeFormat? _compositeFormatForRunning;

    private CompositeFormat CompositeFormatForRunning
    {
        get
        {
            _compositeFormatForRunning ??= CompositeFormat.Parse(L10n.Localize("EepromProgressDialog_RunningMessage"));

            return _compositeFormatForRunning;
        }
    }

    public EepromProgressDialogViewModel(
        CollectMode collectMode,
        string filePath,
        IParameter parameter,
        UartController controller,
        AbstractScrutineer scrutineer,
        IProtocolAnalyzer analyzer = null)
    {
        // CollectMode must be assigned before the title is built, because CollectTarget reads it.
        CollectMode = collectMode;
        FilePath = filePath;
        Parameter = parameter;
        UartController = controller;
        Scrutineer = scrutineer;
        Title = L10n.Localize("EepromProgressDialogTitle").AsFormat(CollectTarget);
        // The settings below must be copied before Start at the end of the constructor, and the
        // handlers must also be attached before then so that no early event is missed.
        collector = CollectorFactory.Create(CollectMode, UartController, Scrutineer, Parameter.GetConnectedEquipment());
        collector.RecordSetting = Parameter.RecordSetting.Value;
        collector.SerialSetting = Parameter.SerialSetting.Value;
        collector.ProgressChanged += (s, e) =>
        {
            // Converts the collector's percentage into the 0 to 1 range, so 45 becomes 0.45.
            ProgressValue.Value = e.Percentage / 100.0;
        };
        collector.BlockReceiving += (s, e) =>
        {
            // Arguments are the target label, the current block and the last block, each shifted
            // by ProgressOffset.
            StatusText.Value = string.Format(null, CompositeFormatForStatus, CollectTarget, e.CurrentBlock + ProgressOffset, e.LastBlock + ProgressOffset);
        };
        collector.RecoverCompleted += (s, e) =>
        {
            // Writes the collected data to FilePath before Response is set, so a failing write
            // leaves Response false.
            e.CollectData.Write(FilePath, Parameter, analyzer);
            Response = true;
            collector?.Stop();

            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
        };
        collector.ProcessStateChanged += (s, e) =>
        {
            switch (e.State)
            {
                case ProcessState.Start:
                    StatusText.Value = string.Format(null, CompositeFormatForRunning, CollectTarget);
                    break;

                case ProcessState.Timeout:
                case ProcessState.Cancel:
                    collector?.Stop();
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
                    });
                    break;

                case ProcessState.Error:
                    collector?.Stop();
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Only in Error mode does a TimeoutException get its own timeout message;
                        // every other exception, in any mode, goes through the general exception
                        // message.
                        if (collectMode == CollectMode.Error && e.Exception is TimeoutException)
                        {
                            Messenger.Raise(new InformationMessage(Resources.EepromProgressDialog_TimeoutMessage, AppUtils.GetProductName(), MessageBoxImage.Error, "InformationMessage"));
                        }
                        else
                        {
                            this.RaiseExceptionMessage(e.Exception, "InformationMessage", true);
                        }

                        Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
                    });
                    break;

                default:
                    break;
            }
        };
        collector.Start();
    }

    public void CancelButtonClick()
    {
        // Only asks the collector to stop; the dialog does not close here.
        collector.Stop();
    }
}
