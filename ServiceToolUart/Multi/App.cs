/*
 * Runs startup and shutdown for a Prism/Unity WPF app that allows one running instance. A per-user
 * named mutex is taken at Startup, and a second instance shuts down at once. CreateShell loads the
 * stored application parameter into the singleton IParameter under a second named mutex, then
 * returns the menu window. Exit saves that same IParameter under the same mutex, clears temp
 * files, starts an update and releases both mutexes. Unhandled exceptions from the dispatcher, the
 * AppDomain or unobserved tasks are traced, shown and end the app with code -1.
 */
using ServiceToolUart;
using ServiceToolUart.Common;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;
using ServiceToolUart.Models;
using ServiceToolUart.Views;
using Livet;
using Prism.Ioc;
using System;
using System.IO;
using System.Windows;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Application = System.Windows.Application;
using ServiceTool.WebActivation;

namespace ServiceToolUart.Multi;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Prism.Unity.PrismApplication
{
    /// <summary>
    /// Single-instance mutex, owned from Startup until Exit; it is null when this process lost the
    /// race.
    /// </summary>
    private Mutex? mutex;
    /// <summary>
    /// Guards reads and writes of the stored parameter, since other instances may be loading or
    /// saving it at the same time.
    /// </summary>
    private Mutex? parameterMutex;

    /// <summary>
    /// アプリケーション定義クラス初期化
    /// </summary>
    public App()
    {
        AddUnhandledExceptionHandler();
        // The name joins the executable name with AppUtils.PersonalTemporaryFolder, so instances
        // contend only when both parts match.
        mutex = new Mutex(false, Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath) + "_" + AppUtils.PersonalTemporaryFolder);
        // The fixed suffix makes every instance of this executable share one lock, e.g.
        // "ServiceTool.exe" gives "ServiceTool_AppTemp".
        parameterMutex = new Mutex(false, Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath) + "_AppTemp");
    }

    /// <summary>
    /// メインウィンドウ作成
    /// </summary>
    /// <returns></returns>
    protected override System.Windows.Window CreateShell()
    {
        var applicationParameter = new ApplicationParameter();
        applicationParameter.Load();
        // Any language is kept as a candidate, and Japanese is switched on only when the language
        // matches "ja".
        Preference.LanguageCandidate = applicationParameter.Language;
        if (applicationParameter.Language.IsKeyword("ja"))
        {
            Preference.SetJapanese();
        }

        //パラメータアクセスの排他制御
        this.LockParameterMutex(() =>
        {
            //作業パラメータ生成
            var workParameter = this.Container.Resolve<IParameter>();

            //機種情報取得
            workParameter.Equipments = new EquipmentManager().Read();

            //アプリケーション再起動条件
            workParameter.SerialSetting.Value.CommunicationFormat = CommunicationFormat.None;

            //アプリケーションパラメータ反映
            applicationParameter.UpdateParameter(workParameter);
        });

        //localeを設定
        L10n.SetLocale();

        // CP932を読めるようにする
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        // Runs after the parameter is filled and the code pages are registered, so the menu window
        // sees both.
        return this.Container.Resolve<MenuWindow>();
    }

    /// <summary>
    /// コンテナの登録
    /// </summary>
    /// <param name="containerRegistry"></param>
    protected override void RegisterTypes(IContainerRegistry containerRegistry)
    {
        // Singleton, so the instance filled in CreateShell is the same one written back in
        // Application_Exit.
        containerRegistry.RegisterSingleton<IParameter, Parameter>();

        //シングルトンでビューを登録
        containerRegistry.RegisterSingleton<SplashWindow>();
        // Each view below is a singleton, so every Resolve returns the same window instance.
        containerRegistry.RegisterSingleton<MasterWindow>();
        containerRegistry.RegisterSingleton<SystemOverviewWindow>();
        containerRegistry.RegisterSingleton<StreamDisplayWindow>();
        containerRegistry.RegisterSingleton<RefrigerantCycleWindow>();
        containerRegistry.RegisterSingleton<HistoryWindow>();
        containerRegistry.RegisterSingleton<IndoorDataListWindow>();
        containerRegistry.RegisterSingleton<OutdoorAndControlListWindow>();
        containerRegistry.RegisterSingleton<SwrtMonitorWindow>();
        containerRegistry.RegisterSingleton<EepromInformationDialog>();
        containerRegistry.RegisterSingleton<ProductInformationDialog>();
        containerRegistry.RegisterSingleton<GraphWindow>();
        containerRegistry.RegisterSingleton<ViewModels.GraphCompareWindowViewModel>();
        containerRegistry.RegisterSingleton<ViewModels.GraphDataSearchWindowViewModel>();
        containerRegistry.RegisterSingleton<GraphSettingDialog>();
        containerRegistry.RegisterSingleton<TestOperationWindow>();
        containerRegistry.RegisterSingleton<ViewModels.SystemOverviewWindowViewModel>();
        containerRegistry.RegisterSingleton<ViewModels.RefrigerantCycleWindowViewModel>();
        containerRegistry.RegisterSingleton<ViewModels.StreamDisplayWindowViewModel>();
    }

    /// <summary>
    /// Called by application Startup event handler
    /// </summary>
    /// <param name="sender">source of message</param>
    /// <param name="e">event argument</param>
    private void Application_Startup(object sender, StartupEventArgs e)
    {
        // A zero timeout tests ownership without blocking; false means another instance already
        // holds the mutex.
        if (!mutex!.WaitOne(0, false))
        {
            mutex.Close();
            // Set to null so Application_Exit skips saving and does not release a mutex this
            // process never owned.
            mutex = null;
            this.Shutdown();
        }

        //Livetの初期化
        DispatcherHelper.UIDispatcher = this.Dispatcher;
    }

    /// <summary>
    /// Called by application Exit event handler
    /// </summary>
    /// <param name="sender">source of message</param>
    /// <param name="e">event argument</param>
    private void Application_Exit(object sender, ExitEventArgs e)
    {
        // Only the instance that won the mutex at Startup saves parameters and starts the update.
        if (mutex is not null)
        {
            try
            {
                //パラメータアクセスの排他制御
                this.LockParameterMutex(() =>
                {
                    //アプリケーションパラメータ作成
                    var applicationParameter = new ApplicationParameter(this.Container.Resolve<IParameter>());

                    //書き込み
                    applicationParameter.Write();
                });

                //一時ディレクトリクリア
                AppUtils.ClearTempDirectory();

                //アップデート開始
                BeginUpdate();
            }
            finally
            {
                // Runs even if the save, cleanup or update throws, so the single-instance mutex is
                // still released for the next launch.
                parameterMutex!.Close();
                mutex.ReleaseMutex();
                mutex.Close();
            }
        }
    }

    /// <summary>
    /// unhandledexceptionにハンドラを追加
    /// </summary>
    private void AddUnhandledExceptionHandler()
    {
        // Raised on the UI thread, so Shutdown can be called directly.
        this.DispatcherUnhandledException += (s, e) =>
        {
            ShowException(e.Exception);
            this.Shutdown(-1);
        };
        AppDomain.CurrentDomain.UnhandledException += (s, e) =>
        {
            // ExceptionObject need not be an Exception, so ShowException may receive null.
            ShowException(e.ExceptionObject as Exception);
            this.Shutdown(-1);
        };
        System.Threading.Tasks.TaskScheduler.UnobservedTaskException += (s, e) =>
        {
            ShowException(e.Exception);
            // This event arrives on the finalizer thread, so Shutdown is passed to the UI
            // dispatcher.
            this.Dispatcher.InvokeAsync(() => this.Shutdown(-1));
        };
    }

    /// <summary>
    /// パラメータアクセスの排他制御
    /// </summary>
    /// <param name="action">パラメータ使用処理</param>
    private void LockParameterMutex(Action action)
    {
        try
        {
            // Blocks with no timeout until no other instance holds the parameter lock.
            this.parameterMutex!.WaitOne();
            action.Invoke();
        }
        finally
        {
            // Releases in finally so an exception inside the action does not leave other instances
            // blocked.
            this.parameterMutex!.ReleaseMutex();
        }
    }

    /// <summary>
    /// アップデートを開始
    /// </summary>
    private void BeginUpdate()
    {
        try
        {
            WebLicenseActivator.BeginUpdate();
        }
        catch (Exception ex)
        {
            // Errors are shown instead of rethrown, so a failed update does not stop the mutex
            // release in Application_Exit.
            System.Windows.MessageBox.Show(ex.Message, AppUtils.GetProductName(), MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// 例外を表示
    /// </summary>
    /// <param name="ex">例外インスタンス</param>
    private static void ShowException([System.Diagnostics.CodeAnalysis.AllowNull] Exception? ex)
    {
        //トレース
        Tracer.Write(ex);

        //メッセージ表示
        System.Windows.MessageBox.Show(ex?.Message, AppUtils.GetProductName(), MessageBoxButton.OK, MessageBoxImage.Error);
    }
}
