/*
 * Runs the main window of the service tool. Initialize asks the user to connect to a unit over a
 * serial port or to browse recorded history. It then loads indication and translation data on a
 * background task and calls Start. In live mode a UartController feeds received bytes to a
 * Scrutineer, whose Analyzed event advances MaxRecord and RecordNo. A background thread polls the
 * view buffer, refreshes status values and starts product-information collection. Shared state
 * lives in the injected Parameter, and Parameter.IsBusy is held true during long background steps.
 * Initialize must run after injection, because it and the menu handlers read Parameter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Livet.EventListeners;
using Livet.Messaging;
using Livet.Messaging.Windows;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceTool.WebActivation;
using ServiceToolUart.Common;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.File;
using ServiceToolUart.Manager;
using ServiceToolUart.Measurement;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;
using ServiceToolUart.Views;
using Unity;

namespace ServiceToolUart.ViewModels;

/// <summary>
/// メインウィンドウのViewModel
/// </summary>
public sealed class MasterWindowViewModel : HistoryOwnedViewModel
{
    /// <summary>
    /// Thread created by Start only in record mode. It runs BackgroundWorkerMethod, and Stop
    /// interrupts it when its state has the Running flag.
    /// </summary>
    private Thread? threadDraw;

    /// <summary>
    /// 一覧を再描画する間隔(ミリ秒)
    /// </summary>
    private const int RefreshPositionInterval = 1000;

    /// <summary>
    /// 一覧位置のリフレッシュを要求した最新の時間
    /// </summary>
    private DateTimeOffset lastRefreshPositionTime;

    /// <summary>
    /// 操作画面の最新時間
    /// </summary>
    private DateTime latestReceivedTime;

    /// <summary>
    /// プロダクト情報を取得するための通信クラス
    /// </summary>
    private AbstractCollector? productController;
    /// <summary>
    /// Created once by StopProductInformation when the background thread begins; because it is then
    /// non-null, it is never created again. It is stopped on each newly seen frame time and again
    /// in Dispose.
    /// </summary>
    private ProductFinalyCommandSender? productStopSender;

    #region ユニティに依存プロパティ

    /// <summary>
    /// Used only in Dispose, to dispose three singleton window view models and register them again.
    /// </summary>
    [Dependency]
    public IUnityContainer Container { private get; set; } = null!;

    /// <summary>
    /// 共通パラメーター
    /// </summary>
    [Dependency]
    public IParameter Parameter { get; set; } = null!;

    #endregion

    /// <value>製品名</value>
    public static string ProductName => AppUtils.GetProductName();

    /// <value>詳細情報(室外)</value>
    public ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>> OutdoorDetails { get; private set; }

    /// <value>詳細情報(室内)</value>
    public ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>> IndoorDetails { get; private set; }

    /// <value>室内機番号</value>
    public ReadOnlyReactivePropertySlim<int> IndoorOrder => Parameter.SelectedIndoorOrder.ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.None)!;

    /// <value>室外機番号</value>
    public ReadOnlyReactivePropertySlim<int> OutdoorOrder => Parameter.SelectedOutdoorOrder.ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.None)!;

    /// <value>現在のレコード番号</value>
    public ReadOnlyReactivePropertySlim<int> RecordNo => Parameter.RecordNo.ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.None)!;

    /// <value>通信状態</value>
    public UartController? Controller { get; set; }

    /// <value>解析状態</value>
    public AbstractScrutineer? Scrutineer { get; set; }

    /// <value>図を描画しているかどうか</value>
    public ReactivePropertySlim<Visibility> DiagramVisibility { get; set; } = new ReactivePropertySlim<Visibility>(Visibility.Collapsed);

    /// <value>製品とシリアル通信が確立されているかどうか</value>
    public ReactivePropertySlim<bool> IsConnectable { get; set; } = new ReactivePropertySlim<bool>();

    /// <value>室内機、室外機が不在を表示しているかどうか</value>
    public ReactivePropertySlim<Visibility> UndefineNoVisibility { get; private set; } = new ReactivePropertySlim<Visibility>(Visibility.Collapsed);

    /// <value>室外機がフォロワーの場合に表示しているかどうか</value>
    public ReactivePropertySlim<Visibility> IsFollowerVisibility { get; private set; } = new ReactivePropertySlim<Visibility>(Visibility.Collapsed);

    /// <value>選択されているタブページ</value>
    public ReactiveProperty<int> SelectedTabIndex { get; set; } = new ReactiveProperty<int>(0);

    /// <value>プロダクト情報を取得中かどうか</value>
    public ReactivePropertySlim<bool> HasSpecificNotice { get; } = new ReactivePropertySlim<bool>();

    /// <value>EEPROM情報を表示するのメニューを表示するかどうか</value>
    public ReactivePropertySlim<bool> MenuEepromVisible { get; set; } = new ReactivePropertySlim<bool>();

    /// <value>プロダクト情報を表示するのメニューを表示するかどうか</value>
    public ReactivePropertySlim<bool> MenuProductVisible { get; set; } = new ReactivePropertySlim<bool>();

    /// <value>SWおよびRT値を表示するのメニューを表示するかどうか</value>
    public ReactivePropertySlim<bool> MenuSwrtVisible { get; set; } = new ReactivePropertySlim<bool>();

    /// <value>ゲージ圧を表示するのメニューを表示するかどうか</value>
    public ReactivePropertySlim<bool> MenuPressureVisible { get; set; } = new ReactivePropertySlim<bool>();

    /// <value>表示言語切替を表示するのメニューを表示するかどうか</value>
    public ReactivePropertySlim<bool> MenuLanguageVisible { get; set; } = new ReactivePropertySlim<bool>();

    /// <value>冷却能力切替を表示するのメニューを表示するかどうか</value>
    public ReactivePropertySlim<bool> MenuCapacityUnitsVisible { get; set; } = new ReactivePropertySlim<bool>();

    /// <value>表示言語のラジオボタン指定値</value>
    public ReactivePropertySlim<bool?> LanguageRadioButtonValue { get; set; } = new ReactivePropertySlim<bool?>(true, mode: ReactivePropertyMode.DistinctUntilChanged);

    /// <value>圧力単位のラジオボタン指定値</value>
    public ReactivePropertySlim<PressureUnits> PressureRadioButtonValue { get; set; } = new ReactivePropertySlim<PressureUnits>(PressureUnits.DefaultUnit, mode: ReactivePropertyMode.DistinctUntilChanged);

    /// <value>温度単位のラジオボタン指定値</value>
    public ReactivePropertySlim<TemperatureUnits> TemperatureRadioButtonValue { get; set; } = new ReactivePropertySlim<TemperatureUnits>(TemperatureUnits.Celsius, mode: ReactivePropertyMode.DistinctUntilChanged);

    /// <value>冷却能力のラジオボタン指定値</value>
    public ReactivePropertySlim<PowerUnits> CapacityRadioButtonValue { get; set; } = new ReactivePropertySlim<PowerUnits>(PowerUnits.kW, mode: ReactivePropertyMode.DistinctUntilChanged);

    /// <value>ユーザー情報が有効かどうか</value>
    public static bool EnabledUserInformation => WebLicenseActivator.EnabledUserInformation;

    /// <value>システム情報モデル</value>
    private SystemDiagramModel BaseModel { get; set; } = null!;

    /// <value>詳細情報モデル</value>
    private DetailInformationModel? DetailModel { get; set; }

    /// <value>状態表示バー</value>
    public StatusModel Status { get; set; } = new StatusModel();

    /// <value>記録メニュを許可するのかどうか</value>
    public ReadOnlyReactivePropertySlim<bool> EnableSaveMenu => Observable.CombineLatest(Parameter.IsBusy, IsConnectable, (x, y) => !x && y).ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.None)!.AddTo(CompositeDisposable);

    /// <value>csv保存メニュを許可するのかどうか</value>
    public ReadOnlyReactivePropertySlim<bool> EnableMenuCSV => Observable.CombineLatest(Parameter.IsBusy, Parameter.RecordSetting, (x, y) => !x && y.OperatingMode == OperatingMode.History && y.FileName.IsNotEmpty()).ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.DistinctUntilChanged)!.AddTo(CompositeDisposable);

    /// <value>操作タブ以外を許可するのかどうか</value>
    public ReadOnlyReactivePropertySlim<bool> EnableTheMenuActionTab => Observable.CombineLatest(Parameter.IsBusy, Parameter.RecordSetting, (x, y) => !x && y.OperatingMode == OperatingMode.Action).ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.DistinctUntilChanged)!.AddTo(CompositeDisposable);

    /// <summary>
    /// 初期化メソッド
    /// </summary>
    public MasterWindowViewModel()
    {
        // Both detail collections start null and are filled from DetailModel's row streams once
        // InitializeDetailInformation has run. Adding them to CompositeDisposable disposes them
        // with this view model.
        OutdoorDetails = IDisposableExtensions.AddTo<ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>?>>(new ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>?>(), CompositeDisposable);
        IndoorDetails = IDisposableExtensions.AddTo<ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>?>>(new ReactivePropertySlim<ObservableCollection<DetailInformationRowModel>?>(), CompositeDisposable);

        // The radio-button properties are created with DistinctUntilChanged only, not
        // RaiseLatestValueOnSubscribe. Subscribing here therefore calls nothing until a value
        // changes, which matters because Parameter is not injected yet when the constructor runs.
        InitilizaMenuSubscribe();
    }

    /// <summary>
    /// 各プロパティにバインディングを設定
    /// </summary>
    public void Initialize()
    {
        // Mirrors the bound tab index into Parameter.CurrentTabPage by casting it to TabPageIndex.
        SelectedTabIndex.Subscribe((int tab) => Parameter.CurrentTabPage = (TabPageIndex)tab).AddTo(CompositeDisposable);
        // Any permission change re-evaluates which hidden menus are visible.
        Parameter.Permission.Subscribe((Permissions _) => ChangeHiddenMode()).AddTo(CompositeDisposable);
        // IsConnectable is still false here, so the first status strip shows the unconnected
        // state.
        Status.ChangeStatusStrip(Parameter, IsConnectable.Value);

        // Called once directly because the Permission subscription above is not guaranteed to fire
        // until the permission changes.
        ChangeHiddenMode();
        // The recorder must exist before Start, which assigns Recorder.BufferPool, and before any
        // record menu reads RecordState.
        InitializeRecorder();

        var manager = new Manager.ModelManager();
        // The group number depends on how many outdoor groups the system unit has: 0 sets group 0,
        // 1 sets that single group's number, and any larger count leaves Group unchanged.
        int unitCount = manager.GetOutdoorGroupCount(Parameter.SystemUnit.No);
        switch (unitCount)
        {
            case 0:
                Parameter.SystemUnit.Group = 0;
                break;

            case 1:
                Parameter.SystemUnit.Group = manager.GetOutdoorSingleGroupNo(Parameter.SystemUnit.No);
                break;
        }

        // Starts in Action mode; the dialog loop below may switch to History.
        ChangeOperationMode(OperatingMode.Action);
        // This controller only probes whether the configured port can connect and is disposed when
        // the loop ends. Start later creates the controller that actually communicates.
        using (var controller = new UartController(Parameter.SerialSetting.Value!))
        {
            bool isContinue = true;
            // Repeats the user-action dialog until one of three things happens: a setting that
            // connects, a choice of History, or any other response, which closes the window.
            while (isContinue)
            {
                var viewModel = new UserActionDialogViewModel();
                // Response is read right after Raise returns, so the choice is taken from the
                // dialog once it has been shown.
                Messenger.Raise(new TransitionMessage(viewModel, "ShowUserActionDialog"));
                switch (viewModel.Response)
                {
                    case UserAction.Setting:
                        int prevPortNo = Parameter.SerialSetting.Value!.PortNo;
                        var settingViewModel = new SerialSettingDialogViewModel { PortNo = prevPortNo };
                        Messenger.Raise(new TransitionMessage(settingViewModel, "ShowSerialSettingDialog"));
                        // A null Value keeps the previous settings and leaves isContinue true, so
                        // the action dialog is shown again.
                        if (settingViewModel.Response.Value is not null)
                        {
                            // The chosen port and update cycle are written into the shared
                            // settings before probing, so the probe and any later Start use them.
                            Parameter.SerialSetting.Value!.PortNo = settingViewModel.Response.Key;
                            Parameter.RecordSetting.Value!.Cycle = settingViewModel.UpdateCycle.Value;
                            // If the port cannot connect, IsConnectable stays false and the loop
                            // asks again.
                            IsConnectable.Value = controller.IsConnectable;
                            if (IsConnectable.Value)
                            {
                                isContinue = false;
                                // Mode is still Action here, so InitializeTask's Start opens live
                                // communication.
                                InitializeTask();
                            }
                        }

                        break;

                    case UserAction.History:
                        isContinue = false;
                        // The mode is switched before InitializeTask, so Start takes its
                        // non-record branch and only creates a fresh BufferPool.
                        ChangeOperationMode(OperatingMode.History);
                        InitializeTask();
                        break;

                    // Cancel closes the window; switching to History mode keeps Start from opening
                    // the port if anything runs later.
                    default:
                        isContinue = false;
                        Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
                        ChangeOperationMode(OperatingMode.History);
                        break;
                }
            }
        }

        // After the loop, product and capacity menus depend on the connected equipment. The
        // capacity menu appears only when more than one unit is usable; for example, a Count of 1
        // hides it.
        var connectedEquipment = Parameter.GetConnectedEquipment();
        MenuProductVisible.Value = connectedEquipment.Product.IsNotEmpty();
        MenuCapacityUnitsVisible.Value = connectedEquipment.UsableCapacityUnits.Count > 1;
    }

    /// <summary>
    /// 記録データの保存、読込、編集ダイアログを表示する
    /// </summary>
    /// <param name="menu"></param>
    public void ShowRecordDataDialog(RecordMenu menu)
    {
        // Holds the dialog view model chosen by the switch; it is read again after the dialog
        // closes to check CanExecute.
        INotifyPropertyChanged? viewModel;
        switch (menu)
        {
            case RecordMenu.Save:
                // ConfirmFileChange returns false when the user answers No to replacing the
                // current recording or loaded file, which aborts the menu.
                if (ConfirmFileChange() == false)
                {
                    return;
                }
                if (Parameter.Recorder.RecordState == RecordState.Running)
                {
                    Parameter.Recorder.Stop();
                    // Clearing FileName after stopping means EnableMenuCSV turns false, and the
                    // status strip no longer shows the old file.
                    Parameter.RecordSetting.Value!.FileName = string.Empty;
                    Status.ChangeStatusStrip(Parameter, IsConnectable.Value);
                }
                viewModel = new SaveRecordDialogViewModel { Parameter = Parameter };
                break;

            case RecordMenu.Load:
                if (ConfirmFileChange() == false)
                {
                    return;
                }
                if (Parameter.Recorder.RecordState == RecordState.Running)
                {
                    Parameter.Recorder.Stop();
                    Parameter.RecordSetting.Value!.FileName = string.Empty;
                    Status.ChangeStatusStrip(Parameter, IsConnectable.Value);
                }
                viewModel = new OpenRecordDialogViewModel { Parameter = Parameter };
                break;

            case RecordMenu.Edit:
                // Edit opens without confirmation and without stopping a running recording.
                viewModel = new EditRecordDialogViewModel { Parameter = Parameter };
                break;

            default:
                // An unknown menu value throws here, outside the try block, so the exception
                // reaches the caller.
                throw new ArgumentException();
        }

        try
        {
            Messenger.Raise(new TransitionMessage(viewModel!, "ShowRecordDataDialog"));

            // CanExecute is read after the dialog closes and tells whether the user confirmed the
            // save settings.
            if (menu == RecordMenu.Save && ((SaveRecordDialogViewModel)viewModel!).CanExecute)
            {
                // While product collection is still running, the request is deferred:
                // IsNeedAddAction makes CompleteProductInformation call StartRecord once
                // collection ends. Otherwise recording starts now.
                if (productController?.IsAlive == true)
                {
                    productController.IsNeedAddAction = true;
                    Application.Current!.Dispatcher.Invoke(() => Status.ChangeStatusStrip(Parameter, IsConnectable.Value));
                }
                else
                {
                    StartRecord();
                }
            }
            else if (menu == RecordMenu.Load && ((OpenRecordDialogViewModel)viewModel!).CanExecute)
            {
                // Live communication is stopped before the file is opened, and the view buffer
                // switches to History mode so frames come from the file.
                Stop();
                // Live communication is stopped first, then the mode is switched so the next
                // frames come from the file.
                ChangeOperationMode(OperatingMode.History);
                // IsBusy stays true until the ContinueWith below. That continuation has no
                // options, so it runs after both success and failure.
                Parameter.IsBusy.Value = true;
                Task.Run(() =>
                {
                    var stream = new FileStreamFactory();
                    // The view buffer is switched to History and given a read-only file stream,
                    // created by the factory from the recorded file type, file version and
                    // communication format.
                    Parameter.Recorder.ViewBuffer.Mode = OperatingMode.History;
                    Parameter.Recorder.ViewBuffer.Format = Parameter.SerialSetting.Value!.CommunicationFormat;
                    Parameter.Recorder.ViewBuffer.Stream = (DataFileStream)stream.GetFileStream(
                        Parameter.RecordSetting.Value!.FileType,
                        Parameter.RecordSetting.Value!.FileVersion,
                        Parameter.SerialSetting.Value.CommunicationFormat,
                        Parameter.RecordSetting.Value!.FileName,
                        FileMode.Open,
                        FileAccess.Read,
                        FileShare.Read);
                    Parameter.Recorder.ViewBuffer.Force(true);

                    // Properties bound to the UI are updated on the dispatcher because this code
                    // runs on a pool thread.
                    Application.Current!.Dispatcher.Invoke(() =>
                        {
                            // -1 clears the unit selection before the new file's data is shown.
                            Parameter.SelectedIndoorOrder.Value = -1;
                            Parameter.SelectedOutdoorOrder.Value = -1;
                            // The last valid index is Count minus 1; for example, 500 frames give
                            // records 0 to 499.
                            Parameter.MaxRecord.Value = Parameter.Recorder.ViewBuffer.Count - 1;
                            Parameter.ClearStatus();
                            // Loads product data saved beside the recording, if such a file
                            // exists.
                            SetProductInformation();
                            if (Parameter.IsOperationHistory)
                            {
                                Messenger.Raise(new TransitionMessage("ShowHistoryWindow"));
                            }

                            DiagramVisibility.Value = Visibility.Visible;
                            // Going to record 0 raises the RecordNo subscriptions, which refresh
                            // the detail lists and status bar for the first frame.
                            Parameter.RecordNo.Value = 0;
                            Status.ChangeStatusStrip(Parameter, IsConnectable.Value, ((OpenRecordDialogViewModel)viewModel).FilePath.Value);
                        });
                })
                    .ContinueWith(task =>
                    {
                        // Runs after the file-loading task whether it faulted or not, and clears
                        // IsBusy in both cases.
                        this.RaiseExceptionMessage(task.Exception, visibleException: true);
                        Parameter.IsBusy.Value = false;
                    });
            }
        }
        catch (Exception ex)
        {
            // Catches failures from the dialog and from starting the work. Exceptions inside
            // Task.Run go to the continuation instead.
            this.RaiseExceptionMessage(ex, visibleException: true);
        }
    }

    /// <summary>
    /// データの圧縮または結合ダイアログを表示する
    /// </summary>
    /// <param name="menu"></param>
    public void ShowDataArchiveDialog(ArchiveMenu menu)
    {
        // Only Compress and Combine are accepted; any other value throws before a dialog is shown.
        INotifyPropertyChanged? viewModel = menu switch
        {
            ArchiveMenu.Compress => new CompressDialogViewModel(Parameter),
            ArchiveMenu.Combine => new CombineDialogViewModel(Parameter),
            _ => throw new ArgumentException(),
        };

        Messenger.Raise(new TransitionMessage(viewModel, "ShowDataArchiveDialog"));
    }

    /// <summary>
    /// シリアル通信設定画面を表示する
    /// </summary>
    public void ShowSerialSetting()
    {
        // The previous port is kept to detect a change after the dialog closes.
        int prevPortNo = Parameter.SerialSetting.Value!.PortNo;
        var viewModel = new SerialSettingDialogViewModel
        {
            PortNo = prevPortNo
        };
        Messenger.Raise(new TransitionMessage(viewModel, "ShowSerialSettingDialog"));
        if (viewModel.Response.Value is not null)
        {
            int newPortNo = viewModel.Response.Key;
            Parameter.SerialSetting.Value!.PortNo = newPortNo;
            Parameter.RecordSetting.Value!.Cycle = viewModel.UpdateCycle.Value;
            // The port is probed again when there is no connection yet or the port changed; for
            // example, moving from port 3 to 4 re-probes even while connected. Otherwise, if the
            // tool is in History mode with no file open, it switches to Action and starts live
            // communication.
            if (IsConnectable.Value == false || prevPortNo != newPortNo)
            {
                // This temporary controller only measures IsConnectable and is disposed at the end
                // of the block.
                using var controller = new UartController(Parameter.SerialSetting.Value);
                IsConnectable.Value = controller.IsConnectable;
            }
            else if (Parameter.IsOperationHistory && string.IsNullOrEmpty(Parameter.RecordSetting.Value.FileName))
            {
                ChangeOperationMode(OperatingMode.Action);
                Start();
            }
            Status.ChangeStatusStrip(Parameter, IsConnectable.Value);
        }
    }

    /// <summary>
    /// EEPROM情報を表示する
    /// </summary>
    public void ShowEepromInformationDialog()
    {
        // If the dialog is already open, only the message key is raised, with no new view model.
        // Otherwise a new view model is given the shared Controller, Scrutineer and Recorder.
        if (Application.Current.Windows.OfType<EepromInformationDialog>().Any())
        {
            Messenger.Raise(new TransitionMessage("ShowEepromInformationDialog"));
        }
        else
        {
            var viewModel = new EepromInformationDialogViewModel
            {
                Parameter = this.Parameter,
                Controller = this.Controller,
                Scrutineer = this.Scrutineer,
                Recorder = Parameter.Recorder,
            };
            Messenger.Raise(new TransitionMessage(viewModel, "ShowEepromInformationDialog"));
        }
    }

    /// <summary>
    /// プロダクト情報を表示する
    /// </summary>
    public void ShowProductInformationDialog()
    {
        // Product collection is stopped before the product dialog opens, so the dialog does not
        // compete with it on the port. IsCompletedPrevCollect then reports whether that collection
        // had finished.
        productController?.Stop();
        if (Application.Current.Windows.OfType<ProductInformationDialog>().Any())
        {
            Messenger.Raise(new TransitionMessage("ShowProductInformationDialog"));
        }
        else
        {
            var viewModel = new ProductInformationDialogViewModel
            {
                Parameter = Parameter,
                Controller = this.Controller,
                Scrutineer = this.Scrutineer,
                Recorder = Parameter.Recorder,
                IsCompletedPrevCollect = productController?.IsCompleted == true,
            };
            Messenger.Raise(new TransitionMessage(viewModel, "ShowProductInformationDialog"));
        }
    }


    /// <summary>
    /// グラフ[室外部]を表示する
    /// </summary>
    public void ShowGraphOutdoorItemDialog()
    {
        try
        {
            var viewModel = new GraphOutdoorItemDialogViewModel { Parameter = Parameter };
            Messenger.Raise(new TransitionMessage(viewModel, "ShowGraphOutdoorItemDialog"));
            // A false Response means the item dialog was cancelled, so no graph window opens.
            if (viewModel.Response == false)
            {
                return;
            }

            var graphWindowViewModel = new GraphWindowViewModel
            {
                Parameter = Parameter,
                Setting = new ReactivePropertySlim<GraphSettingEntity>(viewModel.Setting),
            };
            graphWindowViewModel.Title.Value = Resources.GraphOutdoorItemDialogTitle;
            Messenger.Raise(new TransitionMessage(graphWindowViewModel, "ShowGraphWindow"));
        }
        catch (Exception ex)
        {
            this.RaiseExceptionMessage(ex, visibleException: true);
        }
    }

    /// <summary>
    /// グラフ[室内部]を表示する
    /// </summary>
    public void ShowGraphIndoorItemDialog()
    {
        try
        {
            var viewModel = new GraphIndoorItemDialogViewModel { Parameter = Parameter };
            Messenger.Raise(new TransitionMessage(viewModel, "ShowGraphIndoorItemDialog"));
            if (viewModel.Response == false)
            {
                return;
            }

            // Selecting the FanoutTemperature attribute opens the comparison window instead of the
            // plain graph window.
            if (viewModel.SelectGraphAttribute.HasFlag(GraphAttribute.FanoutTemperature))
            {
                var graphWindowViewModel = new GraphCompareWindowViewModel
                {
                    Parameter = Parameter,
                    Setting = new ReactivePropertySlim<GraphSettingEntity>(viewModel.Setting),
                };
                graphWindowViewModel.Title.Value = Resources.GraphIndoorItemDialogTitle;
                Messenger.Raise(new TransitionMessage(graphWindowViewModel, "ShowGraphCompareWindow"));
            }
            else
            {
                var graphWindowViewModel = new GraphWindowViewModel
                {
                    Parameter = Parameter,
                    Setting = new ReactivePropertySlim<GraphSettingEntity>(viewModel.Setting),
                };
                graphWindowViewModel.Title.Value = Resources.GraphIndoorItemDialogTitle;
                Messenger.Raise(new TransitionMessage(graphWindowViewModel, "ShowGraphWindow"));
            }
        }
        catch (Exception ex)
        {
            this.RaiseExceptionMessage(ex, visibleException: true);
        }
    }

    /// <summary>
    /// テスト運転を表示する
    /// </summary>
    public void ShowTestOperationWindow()
    {
        // The Queue is set only when a live Controller exists. Its SendDataQueue lets the test
        // window enqueue commands that the same UART controller sends.
        if (Application.Current.Windows.OfType<TestOperationWindow>().Any())
        {
            Messenger.Raise(new TransitionMessage("ShowTestOperationWindow"));
        }
        else
        {
            var viewModel = new TestOperationWindowViewModel { Parameter = Parameter };
            if (this.Controller is not null)
            {
                viewModel.Queue = this.Controller.SendDataQueue;
            }
            Messenger.Raise(new TransitionMessage(viewModel, "ShowTestOperationWindow"));
        }
    }

    /// <summary>
    /// 閉じる前に通信を終了する
    /// </summary>
    public void Closing()
    {
        // While a background operation holds IsBusy, it returns without detaching anything.
        // Otherwise it unhooks the Analyzed handler so no further record-position updates reach
        // the window.
        if (Parameter.IsBusy.Value)
        {
            return;
        }
        if (Scrutineer is not null)
        {
            Scrutineer.Analyzed -= ReceivedDataAnalyzed;
        }
    }

    /// <summary>
    /// 圧力表示単位系を変更する
    /// </summary>
    /// <param name="pressureUnits"></param>
    public void UnitPressure(PressureUnits pressureUnits)
    {
        // The unit is written to both Parameter and Analyzer, so values analysed later use it. In
        // History mode no new frames arrive, so status values are recomputed for the current
        // record and RecordNo is reassigned its current value.
        Parameter.PressureUnit = pressureUnits;
        Parameter.Analyzer.PressureUnit = Parameter.PressureUnit;
        Status.UpdatePressureUnits(pressureUnits);
        if (Parameter.IsOperationHistory)
        {
            /// <remarks>
            /// (再採集して再設定)
            /// </remarks>
            Parameter.SetStatusValue();
            Parameter.RecordNo.Value = Parameter.RecordNo.Value;
        }
    }

    /// <summary>
    /// 温度表示単位系を変更する
    /// </summary>
    /// <param name="temperatureUnits"></param>
    public void UnitTemperature(TemperatureUnits temperatureUnits)
    {
        // Same sequence as UnitPressure, for temperature: Parameter, Analyzer and status bar
        // first, then a recompute in History mode.
        Parameter.TemperatureUnit = temperatureUnits;
        Parameter.Analyzer.TemperatureUnit = Parameter.TemperatureUnit;
        Status.UpdateTemperatureUnits(temperatureUnits);
        if (Parameter.IsOperationHistory)
        {
            /// <remarks>
            /// (再採集して再設定)
            /// </remarks>
            Parameter.SetStatusValue();
            Parameter.RecordNo.Value = Parameter.RecordNo.Value;
        }
    }

    /// <summary>
    /// 冷却能力表示単位系を変更する
    /// </summary>
    /// <param name="powerUnits"></param>
    public void UnitCapacity(PowerUnits powerUnits)
    {
        // Same sequence as UnitPressure, for capacity units.
        Parameter.CapacityUnit = powerUnits;
        Parameter.Analyzer.CapacityUnit = Parameter.CapacityUnit;
        Status.UpdateCapacityUnits(powerUnits);
        if (Parameter.IsOperationHistory)
        {
            /// <remarks>
            /// (再採集して再設定)
            /// </remarks>
            Parameter.SetStatusValue();
            Parameter.RecordNo.Value = Parameter.RecordNo.Value;
        }
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    /// <remarks>
    /// 通信を終了し、開いているファイルを閉じる
    /// </remarks>
    public void Closed()
    {
        #region スレッド
        // Shutdown of communication runs on a pool thread and is not awaited. It stops product
        // collection and waits RefreshPositionInterval (1000 ms), then calls Stop and resets the
        // file type to Archive with an empty file name.
        _ = Task.Run(() =>
        {
            if (productController?.IsAlive == true)
            {
                productController.Stop();
                Task.Delay(RefreshPositionInterval).Wait();
            }
            Stop();
            Parameter.RecordSetting.Value!.FileType = FileType.Archive;
            Parameter.RecordSetting.Value!.FileName = string.Empty;
        })
        .ContinueWith((_) =>
        {
            // The view buffer stream is closed after the shutdown task ends, whether or not it
            // failed; both the buffer and its stream may be null.
            Parameter.Recorder.ViewBuffer?.Stream?.Close();
        });
        #endregion

        // These resets run on the calling thread right away, without waiting for the background
        // shutdown above.
        Parameter.MaxRecord.Value = 0;
        // Closes all visible, unowned windows other than the main window.
        CloseModalesWindows();

        // -1 means no record is selected.
        Parameter.RecordNo.Value = -1;
        Parameter.SelectedIndoorOrder.Value = -1;
        Parameter.SelectedOutdoorOrder.Value = -1;
    }

    /// <summary>
    /// メモリー不足が発生した際に呼び出される
    /// </summary>
    public async void OutOfMemoryExceptionHandlMethod()
    {
        // Stops communication on a pool thread so the caller's thread is not blocked; as async
        // void, exceptions are not returned to the caller.
        await Task.Run(() => Stop());
    }

    /// <summary>
    /// Disposes the detail model and stops the product sender and collector, blocking 1000 ms after
    /// stopping the collector. Each of the three singleton window view models is then disposed and
    /// registered again as a singleton, so the next Resolve creates a fresh instance.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        IndoorOrder?.Subscribe().Dispose();
        OutdoorOrder?.Subscribe().Dispose();
        DetailModel?.Dispose();
        DetailModel = null;

        productStopSender?.Stop();
        productStopSender = null;
        if (productController?.IsAlive == true)
        {
            productController.Stop();
            Task.Delay(RefreshPositionInterval).Wait();
        }
        Container.Resolve<SystemOverviewWindowViewModel>()?.Dispose();
        Container.RegisterSingleton<SystemOverviewWindowViewModel>();
        Container.Resolve<RefrigerantCycleWindowViewModel>()?.Dispose();
        Container.RegisterSingleton<RefrigerantCycleWindowViewModel>();
        Container.Resolve<StreamDisplayWindowViewModel>()?.Dispose();
        Container.RegisterSingleton<StreamDisplayWindowViewModel>();
    }

    /// <summary>
    /// メニューを初期化
    /// </summary>
    private void InitilizaMenuSubscribe()
    {
        // The information message is shown when the chosen language differs from the current
        // preference: true (English) while IsJapan, or false while IsGlobal.
        LanguageRadioButtonValue.Subscribe(x =>
        {
            if ((x == true && Preference.IsJapan) || ((x == false) && Preference.IsGlobal))
            {
                Messenger.Raise(new InformationMessage(Resources.MasterWindow_LanguageMessage, AppUtils.GetProductName(), MessageBoxImage.Information, "InformationMessage"));
            }
            // The language candidate is recorded on every emission, whether or not the message was
            // shown.
            ChangeLanguage(x == true);
        }).AddTo(CompositeDisposable);
        // Each unit radio button calls its Unit method when its value actually changes.
        PressureRadioButtonValue.Subscribe(x => UnitPressure(x)).AddTo(CompositeDisposable);
        TemperatureRadioButtonValue.Subscribe(x => UnitTemperature(x)).AddTo(CompositeDisposable);
        CapacityRadioButtonValue.Subscribe(x => UnitCapacity(x)).AddTo(CompositeDisposable);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void InitializeTask()
    {
        // IsBusy stays true until the continuation. The order matters: Analyzer must be built
        // before InitializeRadioButton, because the unit subscriptions it can trigger write to
        // Parameter.Analyzer.
        Parameter.IsBusy.Value = true;
        Task.Run(() =>
        {
            Parameter.Animation.Load();
            var connectedEquipment = Parameter.GetConnectedEquipment();
            // The indication file path comes from the connected equipment and is converted to the
            // localized path before it is read.
            string path = LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppFilePath(connectedEquipment.Indication));
            var manager = new IndicationManager();
            Parameter.Indications = manager.Read(path);
            Parameter.Analyzer = InitializeAnalyzer(Parameter);
            InitializeRadioButton();
            Status.ChangeStatusStrip(Parameter, IsConnectable.Value);
            // Start opens live communication in Action mode, or only creates a BufferPool in
            // History mode.
            Start();
            // The history window and diagram visibility are set on the dispatcher; the history
            // window opens only in History mode.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Parameter.IsOperationHistory)
                {
                    Messenger.Raise(new TransitionMessage("ShowHistoryWindow"));
                }
                DiagramVisibility.Value = Visibility.Visible;
            });

            // BaseModel and the detail bindings are built only after Start, so the RecordNo-driven
            // refresh exists only from this point.
            BaseModel = new SystemDiagramModel(Parameter);
            InitializeDetailInformation();
        })
        .ContinueWith(task =>
        {
            // Runs on success and on failure, reporting task.Exception and clearing IsBusy.
            this.RaiseExceptionMessage(task.Exception, visibleException: true);
            Parameter.IsBusy.Value = false;
        });
    }

    /// <summary>
    /// トランスレートファイルを読み込んで設定する
    /// </summary>
    /// <returns>トランスレートファイルの設定を設定した状態クラス</returns>
    private EnhancedProtocolAnalyzer InitializeAnalyzer(IParameter parameter)
    {
        // Loads the localized translation file for the connected equipment into a KeyValueManager.
        // Each call builds a new DrawingBuffer for the current file type and format and copies all
        // four display units from the parameter.
        string path = LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppFilePath(parameter.GetConnectedEquipment().Translate));
        var manager = new KeyValueManager();
        manager.Load(path);
        var analyzer = new EnhancedProtocolAnalyzer(parameter.SystemUnit, parameter.UnitStatus)
        {
            DrawingBuffer = new DrawingBuffer(parameter.RecordSetting.Value!.FileType, parameter.SerialSetting.Value!.CommunicationFormat),
            CapacityUnit = parameter.CapacityUnit,
            PressureUnit = parameter.PressureUnit,
            TemperatureUnit = parameter.TemperatureUnit,
            WeightUnit = parameter.WeightUnit,
            KeyValueManager = manager
        };
        return analyzer;
    }

    /// <summary>
    /// 詳細情報リストを各プロパティにバインディング
    /// </summary>
    private void InitializeDetailInformation()
    {
        // Row collections from DetailModel are pushed into OutdoorDetails and IndoorDetails as
        // they change.
        DetailModel = new DetailInformationModel(Parameter);
        DetailModel.OutdoorRows.Subscribe(x => OutdoorDetails.Value = x).AddTo(CompositeDisposable);
        DetailModel.IndoorRows.Subscribe(x => IndoorDetails.Value = x).AddTo(CompositeDisposable);
        // Each record change refreshes the detail lists and the drive comment, protocol and
        // under-release status. The save status is refreshed only in record mode.
        RecordNo.Subscribe(_ =>
        {
            UpdateDetailInformation();
            if (Parameter.IsOperationRecord)
            {
                Status.ChangeSaveStatus(Parameter);
            }
            Status.ChangeDriveComment(Parameter);
            Status.ChangeProtocolStatus(Parameter);
            Status.ChangeUnderReleaseStatus(Parameter);
        }).AddTo(CompositeDisposable);
        // Changing the selected indoor or outdoor unit also refreshes the detail lists.
        IndoorOrder.Subscribe(_ => UpdateDetailInformation()).AddTo(CompositeDisposable);
        OutdoorOrder.Subscribe(_ => UpdateDetailInformation()).AddTo(CompositeDisposable);
    }

    /// <summary>
    /// ラジオボタンに初期値を設定する
    /// </summary>
    private void InitializeRadioButton()
    {
        // Because of DistinctUntilChanged, each assignment triggers its Unit method or
        // ChangeLanguage only if it differs from the current value. For example, when
        // Parameter.PressureUnit equals DefaultUnit, UnitPressure is not called here.
        LanguageRadioButtonValue.Value = Preference.IsGlobal;
        PressureRadioButtonValue.Value = Parameter.PressureUnit;
        TemperatureRadioButtonValue.Value = Parameter.TemperatureUnit;
        CapacityRadioButtonValue.Value = Parameter.CapacityUnit;
    }

    /// <summary>
    /// シリアル通信の開始と解析および描画要求スレッドを開始する
    /// </summary>
    private void Start()
    {
        // Only record (live) mode opens the port. An existing Controller is reused; otherwise one
        // is built with the receive and send queues of a single QueuingBuffer.
        if (Parameter.IsOperationRecord)
        {
            if (Controller is null)
            {
                var queue = new QueuingBuffer();
                Controller = new UartController(Parameter.SerialSetting.Value!)
                {
                    ReceivedDataQueue = queue.ReceivedData,
                    SendDataQueue = queue.SendData,
                };
            }
            Controller.Start();

            var factory = new ScrutineerFactory();
            // A new Scrutineer is created on each Start for the format and capacity. It reads the
            // controller's received queue, and its Analyzed event drives ReceivedDataAnalyzed.
            Scrutineer = factory.GetScrutineer(Parameter.SerialSetting.Value!.CommunicationFormat, Parameter.SerialSetting.Value.ScrutineerCapacity);
            Scrutineer.Queue = Controller.ReceivedDataQueue;
            Scrutineer.RecordEntity = Parameter.RecordSetting.Value!;
            Scrutineer.SerialSetting = Parameter.SerialSetting.Value!;
            Scrutineer.Analyzed += ReceivedDataAnalyzed;
            Scrutineer.Start();

            /// <remarks>
            /// (共有する)
            /// </remarks>
            Parameter.Recorder.BufferPool = Scrutineer.BufferPool;

            // The global timer is reset and restarted on each Start.
            var timer = GlobalTimer.Instance();
            timer.Reset();
            timer.Start();
            // A background thread, so it does not keep the process alive after the main window
            // closes.
            threadDraw = new Thread(new ThreadStart(BackgroundWorkerMethod))
            {
                IsBackground = true,
                Name = nameof(BackgroundWorkerMethod),
                Priority = ThreadPriority.Normal
            };
            threadDraw.Start();
        }
        else
        {
            // In History mode the recorder gets its own BufferPool instead of the Scrutineer's.
            Parameter.Recorder.BufferPool = new BufferPool();
        }
    }

    /// <summary>
    /// 通信を終了
    /// </summary>
    /// <param name="recordingStop">記録を停止しない場合はfalse</param>
    private void Stop(bool recordingStop = true)
    {
        // When a Controller exists, the product file is copied using the current record file name
        // after the controller stops. Stopping the recorder is skipped only when recordingStop is
        // false.
        if (Controller is not null)
        {
            Controller.Stop();
            productController?.CopyProductFile(Parameter.RecordSetting.Value!.FileName);
        }
        Scrutineer?.Stop();
        if (recordingStop)
        {
            Parameter.Recorder?.Stop();
        }
        // The interrupt ends BackgroundWorkerMethod through its ThreadInterruptedException
        // handler.
        if (threadDraw?.ThreadState.HasFlag(System.Threading.ThreadState.Running) == true)
        {
            threadDraw.Interrupt();
        }
    }

    /// <summary>
    /// 記録制御を作成
    /// </summary>
    private void InitializeRecorder()
    {
        // The recorder type comes from the communication format. It shares the history collection
        // and settings objects, and its project is marked as an Indoor system.
        Parameter.Recorder = RecordControllerFactory.Create(Parameter.SerialSetting.Value!.CommunicationFormat);
        Parameter.Recorder.HistoryCollection = Parameter.Histories.Value!;
        Parameter.Recorder.ProjectEntity = new ProjectEntity
        {
            SystemType = SystemType.Indoor,
        };
        Parameter.Recorder.RecordEntity = Parameter.RecordSetting.Value!;
        Parameter.Recorder.SerialSetting = Parameter.SerialSetting.Value!;
        Parameter.Recorder.IsCompactable = true;
        // Each change of the output file refreshes the file status on the status bar.
        Parameter.Recorder.FileChanged += SaveFileChanged;
    }

    /// <summary>
    /// スレッド設定
    /// </summary>
    private void BackgroundWorkerMethod()
    {
        try
        {
            // Starts the product stop sender once, before the polling loop.
            StopProductInformation();

            bool visibleExceptionMessage = false;
            while (true)
            {
                // Polls every 200 ms. A record is read only when RecordNo is 0 or more, and an
                // empty frame counts as having no time.
                Task.Delay(200).Wait();
                if (Parameter.RecordNo.Value >= 0)
                {
                    var frame = Parameter.Recorder.ViewBuffer.TryGetFrame(Parameter.RecordNo.Value);
                    var time = frame.IsEmpty ? (DateTime?)null : frame.Time;
                    // Status values are refreshed only when the frame time changes. For example,
                    // if RecordNo stays on a frame stamped 10:00:01, nothing is refreshed until a
                    // frame with another time is shown.
                    if (time.HasValue && time.Value != latestReceivedTime)
                    {
                        latestReceivedTime = time.Value;
                        // Not awaited; the continuation runs only on fault. While one confirmation
                        // message is on screen, the flag makes further faults go only to the
                        // tracer.
                        _ = Parameter.SetStatusValueAsync().ContinueWith(task =>
                        {
                            if (visibleExceptionMessage == true)
                            {
                                Tracer.Write(task.Exception!);
                                return;
                            }
                            visibleExceptionMessage = true;
                            this.RaiseExceptionConfirmationMessage(task.Exception, "Confirm");
                            visibleExceptionMessage = false;
                        }, TaskContinuationOptions.OnlyOnFaulted);
                        // On each new frame time the stop sender is stopped, then product
                        // collection is attempted; GetProductInformation returns at once after its
                        // first successful call.
                        productStopSender?.Stop();
                        GetProductInformation();
                    }
                }
            };
        }
        catch (ThreadInterruptedException)
        {
            //処理終了（処理なし）
        }
        catch (Exception ex)
        {
            // Any other exception ends the thread after being shown to the user.
            this.RaiseExceptionMessage(ex, visibleException: true);
        }
    }

    /// <summary>
    /// 解析終了
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    private void ReceivedDataAnalyzed([AllowNull] object sender, EventArgs e)
    {
        if (!Application.Current!.Dispatcher.CheckAccess())
        {
            _ = Application.Current!.Dispatcher.BeginInvoke(new EventHandler(ReceivedDataAnalyzed), sender, e);
        }
        var now = DateTimeOffset.Now;
        // Position updates are throttled to one per interval. For example, with Analyzed every 200
        // ms, an update happens at the first event more than 1000 ms after the last, which is
        // about every 1200 ms.
        if ((now - lastRefreshPositionTime) > TimeSpan.FromMilliseconds(RefreshPositionInterval))
        {
            // Auto-follow holds when the user is on the last record; a RecordNo of -1 also jumps
            // to the newest one. For example, with Count 120, MaxRecord becomes 119 and RecordNo
            // becomes 119.
            bool autoFollow = Parameter.RecordNo.Value == Parameter.MaxRecord.Value;
            int count = Parameter.Recorder.ViewBuffer.Count;
            Application.Current!.Dispatcher.Invoke(() =>
            {
                Parameter.MaxRecord.Value = count - 1;
                if (autoFollow || (Parameter.RecordNo.Value == -1))
                {
                    Parameter.RecordNo.Value = count - 1;
                }
            });
            lastRefreshPositionTime = now;
        }
    }

    /// <summary>
    /// 書き込み先ファイルが切り替わった
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    [SuppressMessage("Style", "IDE1006:命名スタイル", Justification = "<保留中>")]
    private void SaveFileChanged(object? sender, EventArgs e)
    {
        // Refreshes the file name shown on the status bar after the recorder switches files.
        Status.ChangeFileStatus(Parameter);
    }

    /// <summary>
    /// 記録を開始
    /// </summary>
    private void StartRecord()
    {
        // IsBusy holds until the continuation. The task stops communication and recording, and
        // outside record mode it clears status and switches to Action mode. It then restarts
        // communication, sets the project's unit list to the current SystemUnit only, and starts
        // the recorder.
        Parameter.IsBusy.Value = true;
        _ = Task.Run(() =>
        {
            Stop();
            if (!Parameter.IsOperationRecord)
            {
                Parameter.ClearStatus();
                Parameter.RecordSetting.Value!.OperatingMode = OperatingMode.Action;
            }
            Start();
            Parameter.Recorder.ProjectEntity.SystemUnitCollection.Clear();
            Parameter.Recorder.ProjectEntity.SystemUnitCollection.Add(Parameter.SystemUnit);
            Parameter.Recorder.Start();

            // The history window and status strip are updated on the dispatcher once recording has
            // started.
            Application.Current!.Dispatcher.Invoke(() =>
            {
                Messenger.Raise(new TransitionMessage("ShowHistoryWindow"));
                Status.ChangeStatusStrip(Parameter, IsConnectable.Value);
            });
        })
            .ContinueWith(task =>
            {
                // The exception is reported only when the task failed; IsBusy is cleared in either
                // case.
                if (task.Exception is not null)
                {
                    this.RaiseExceptionMessage(task.Exception, visibleException: true);
                }
                Parameter.IsBusy.Value = false;
            });
    }

    /// <summary>
    /// 強制終了確認
    /// </summary>
    /// <returns></returns>
    private bool ConfirmFileChange()
    {
        string message = "";
        // A running recording asks to confirm saving over it, and a loaded file name asks to
        // confirm replacing it. With neither, it returns true without asking. Otherwise true is
        // returned only for a Yes answer.
        if (Parameter.Recorder.RecordState == RecordState.Running)
        {
            message = L10n.Localize("MasterWindow_ConfirmSave").AsFormat(Parameter.RecordSetting.Value!.FileName);
        }
        else if (string.IsNullOrEmpty(Parameter.RecordSetting.Value!.FileName) == false)
        {
            message = L10n.Localize("MasterWindow_ConfirmLoad").AsFormat(Parameter.RecordSetting.Value!.FileName);
        }

        if (string.IsNullOrEmpty(message))
        {
            return true;
        }

        var confirmation = new ConfirmationMessage(message, ProductName, MessageBoxImage.Information, MessageBoxButton.YesNo, "Confirm");
        Messenger.Raise(confirmation);
        return confirmation.Response == true;
    }

    /// <summary>
    /// 運転モードを変更
    /// </summary>
    /// <param name="mode"></param>
    private void ChangeOperationMode(OperatingMode mode)
    {
        Parameter.RecordSetting.Value!.OperatingMode = mode;
    }

    /// <summary>
    /// 非表示にしているメニュ表示設定を変更
    /// </summary>
    private void ChangeHiddenMode()
    {
        // The EEPROM menu depends on the equipment, the SW/RT menu on the record setting's hidden
        // mode, and the gauge menu on the VisibleGauge permission.
        MenuEepromVisible.Value = Parameter.GetConnectedEquipment().Eeprom.IsNotEmpty();
        MenuSwrtVisible.Value = Parameter.RecordSetting.Value!.HiddenMode;
        ChangeLanguageMenuVisible();
        MenuPressureVisible.Value = Parameter.Permission.Value.HasFlag(Permissions.VisibleGauge);
    }

    /// <summary>
    /// 言語切替メニュの表示ステータスを変更(制約付き)
    /// </summary>
    private void ChangeLanguageMenuVisible()
    {
        // The language menu is shown in the Japan setting, or in any setting for users with
        // Developer permission.
        MenuLanguageVisible.Value = Preference.IsJapan || Parameter.Permission.Value.HasFlag(Permissions.Developer);
    }

    /// <summary>
    /// 記録時に保存したプロダクト情報を設定する
    /// </summary>
    private void SetProductInformation()
    {
        // Looks for product data beside the recording with the extension changed; for example,
        // C:\rec\a.bin becomes C:\rec\a.info. Nothing is loaded when that file does not exist.
        string filePath = Path.ChangeExtension(Parameter.RecordSetting.Value!.FileName, ".info");
        if (System.IO.File.Exists(filePath) == false)
        {
            return;
        }
        Parameter.SetProductInformation(filePath);
    }

    /// <summary>
    /// プロダクト情報の取得を停止する
    /// </summary>
    private void StopProductInformation()
    {
        // Only the first call creates the sender; later calls return here.
        if (productStopSender is not null)
        {
            return;
        }

        Task.Delay(200).Wait();
        // Called from the draw thread, which Start creates only after Controller and Scrutineer
        // are assigned, so both are set here.
        productStopSender = new ProductFinalyCommandSender(Controller!, Scrutineer!, Parameter.GetConnectedEquipment())
        {
            RecordSetting = Parameter.RecordSetting.Value!,
            SerialSetting = Parameter.SerialSetting.Value!,
        };
        productStopSender.Start();
    }

    /// <summary>
    /// プロダクト情報を取得する
    /// </summary>
    private void GetProductInformation()
    {
        // Runs at most once per collector and only after status values exist. If the
        // DoInitialProduct setting is missing, unparsable or false, a collector without controller
        // is created and no collection takes place; its non-null value then makes later calls
        // return at the first check.
        if (productController is not null || Parameter.HasStatusValue == false)
        {
            return;
        }

        if (bool.TryParse(AppUtils.GetAppSetting("DoInitialProduct"), out bool doInitialProduct) == false || doInitialProduct == false)
        {
            productController = CollectorFactory.Create(CollectMode.Signal);
            return;
        }

        Task.Delay(200).Wait();
        // Recorder state and ReadQueueLimit are saved, then the recorder is paused and the limit
        // set to 0 during collection. CompleteProductInformation restores both.
        var prevState = Parameter.Recorder.RecordState;
        string filePath = Path.Combine(AppUtils.GetTempDirectory(), AppUtils.GetAppSetting("Product"));
        Parameter.Recorder.Pause();
        int prevSetting = Parameter.SerialSetting.Value!.ReadQueueLimit;
        Parameter.SerialSetting.Value!.ReadQueueLimit = 0;
        productController = CollectorFactory.Create(CollectMode.Signal, Controller!, Scrutineer!, Parameter.GetConnectedEquipment())!;
        productController.RecordSetting = Parameter.RecordSetting.Value!;
        productController.SerialSetting = Parameter.SerialSetting.Value!;
        productController.CanExecuteTimeout = true;
        // When recovery completes, a fresh analyzer sharing the current DrawingBuffer writes the
        // collected data to the temp product file. Collection then stops, and the file is loaded
        // into Parameter.
        new EventListener<EventHandler<RecoverCompletedEventArgs>>(
            h => productController!.RecoverCompleted += h,
            h => productController!.RecoverCompleted -= h,
            (object? _, RecoverCompletedEventArgs e) =>
            {
                var analyzer = InitializeAnalyzer(Parameter);
                analyzer.DrawingBuffer = Parameter.Analyzer.DrawingBuffer;
                e.CollectData.Write(filePath, Parameter, analyzer);
                productController?.Stop();
                CompleteProductInformation();
                Parameter.SetProductInformation(filePath);
            })
        .AddTo(CompositeDisposable);
        // Completed and Unsupported end collection quietly, and Error also shows the exception.
        // Any other state is ignored.
        new EventListener<AbstractController.ProcessStateChangedEventHandler>(
            h => productController!.ProcessStateChanged += h,
            h => productController!.ProcessStateChanged -= h,
            (s, e) =>
            {
                switch (e.State)
                {
                    case ProcessState.Completed:
                    case ProcessState.Unsupported:
                        productController?.Stop();
                        CompleteProductInformation();
                        break;

                    case ProcessState.Error:
                        productController?.Stop();
                        this.RaiseExceptionMessage(e.Exception, visibleException: true);
                        CompleteProductInformation();
                        break;
                }
            })
        .AddTo(CompositeDisposable);
        productController.Start();
        // HasSpecificNotice stays true while product information is being collected.
        HasSpecificNotice.Value = true;

        // Restores the recorder only if it was running before collection, then the saved
        // ReadQueueLimit. A Save requested during collection starts recording now.
        void CompleteProductInformation()
        {
            HasSpecificNotice.Value = false;
            if (prevState == RecordState.Running)
            {
                Parameter.Recorder.Start();
            }
            Parameter.SerialSetting.Value!.ReadQueueLimit = prevSetting;
            if (productController?.IsNeedAddAction == true)
            {
                StartRecord();
            }
        }
    }

    /// <summary>
    /// 表示言語を変更
    /// </summary>
    /// <param name="isChecked">英語の場合true</param>
    private void ChangeLanguage(bool isChecked)
    {
        // Stores the chosen language as a candidate; true selects English.
        Preference.SetLanguageCandidate(isChecked);
    }

    /// <summary>
    /// ツールが開いているモーダレスのウィンドウを閉じる
    /// </summary>
    private void CloseModalesWindows()
    {
        // The main window is recognised by its title equal to ProductName. Only windows that are
        // visible and have no owner are closed.
        foreach (Window window in Application.Current.Windows)
        {
            if ((window.Title != MasterWindowViewModel.ProductName) && window.IsVisible && window.Owner is null)
            {
                window.Close();
            }
        }
    }

    /// <summary>
    /// Pushes the selected outdoor and indoor unit into DetailModel, then sets UndefineNoVisibility
    /// from the common indications. A row counts when its name starts with the
    /// UndefineIdentificationNo key, its value text parses as true, and the outdoor unit at the
    /// row's index is connected. For example, row 2 reading "True" with outdoor 2 connected makes
    /// it Visible.
    /// </summary>
    private void UpdateDetailInformation()
    {
        try
        {
            DetailModel?.UpdateValues(Parameter.SelectedOutdoorOrder.Value, Parameter.SelectedIndoorOrder.Value);

            UndefineNoVisibility.Value = DetailModel!.CommonIndications.Value!
                .Where((x, i) => x.Name.IsKeyStart("UndefineIdentificationNo") && bool.TryParse(x.ValueText.Value, out bool isClose) && isClose && Parameter.UnitStatus.GetOutdoorConnect(i))
                .Any()
                    ? Visibility.Visible : Visibility.Collapsed;
            // Shows the follower marker when the unit status reports a follower outdoor unit.
            IsFollowerVisibility.Value = Parameter.UnitStatus.IsFollower ? Visibility.Visible : Visibility.Collapsed;
        }
        catch (FormatException ex)
        {
            // Format errors are shown only once status values exist; before that they are ignored.
            if (Parameter.HasStatusValue)
            {
                this.RaiseExceptionMessage(ex, visibleException: true);
            }
        }
        catch (Exception ex)
        {
            this.RaiseExceptionMessage(ex, visibleException: true);
        }
    }
}
