/*
 * Holds the state and commands behind the main menu window, driven by the license data that the
 * static WebLicenseActivator exposes. The constructor reads the local license state first; if the
 * network is available it logs in, refreshes that state, and then checks for an update in
 * background continuations. UpdateLicense copies the activator's values into reactive properties,
 * and the licence message, underline and button enablement are derived from them. Dialogs and
 * window changes go through Livet's Messenger, and each method reads the dialog view model's
 * Response after Raise returns.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using Livet;
using Livet.Messaging;
using Livet.Messaging.Windows;
using Reactive.Bindings;
using ServiceTool.WebActivation;
using ServiceTool.WebActivation.Extensions;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;
using ServiceToolUart.Utils;
using Unity;

namespace ServiceToolUart.ViewModels;

public sealed class MenuWindowViewModel : ViewModel
{
    #region Properties

    public static string ProductName => Resources.SoftwareTitle;

    public static string Version => Resources.FormatVersion.AsFormat(AppUtils.GetFileVersion());

    public static string Copyright => AppUtils.GetCopyright();

    /// <summary>
    /// Filled in by Unity property injection after construction, so the constructor must not use
    /// it; it is handed on to the dialogs so they share the same permission state.
    /// </summary>
    [Dependency]
    public IParameter Parameter { get; set; }

    /// <summary>
    /// Re-emits when either the approval state or the remaining days change: approved gives the
    /// licensed text, state needing the app region gives its own text, and otherwise the remaining
    /// days are formatted in, e.g. 5 days fills the not-licensed template with 5.
    /// </summary>
    public ReadOnlyReactivePropertySlim<string> LicensedMessage =>
        ApprovalMessageState.CombineLatest(RemainDays, (state, remainDays) => (state, remainDays))
            .Select(x => x.state.IsApproved() ? L10n.Localize("MenuWindow_Licensed") : x.state.IsNeedApp() ? L10n.Localize("MenuWindow_NotApprovedAppRegion") : L10n.Localize("MenuWindow_NotLicensed").AsFormat(x.remainDays)).ToReadOnlyReactivePropertySlim();

    /// <summary>
    /// Underlines the message only while not approved; a null decoration leaves the text plain.
    /// </summary>
    public ReadOnlyReactivePropertySlim<TextDecorationCollection> LicensedTextDecoration =>
        ApprovalMessageState.Select(x => !x.IsApproved() ? TextDecorations.Underline : null).ToReadOnlyReactivePropertySlim();

    public ReactivePropertySlim<Visibility> SolvimexLogoViewVisibility => new((Preference.IsJapan ? Visibility.Visible : Visibility.Collapsed));

    // Parameterに参照を通さない場合は、プロパティがあって良い
    private Permissions CurrentPermissions
    {
        get => Parameter.Permission.Value;
        set => Parameter.Permission.Value = value;
    }

    public ReactivePropertySlim<bool> ApprovedAppRegion { get; private set; } = new();

    public ReactivePropertySlim<Visibility> ViewVisibility { get; private set; } = new(Visibility.Visible);

    public ReactivePropertySlim<bool> CanRollChange { get; private set; } = new(false);

    public ReactivePropertySlim<bool> CanRollChangeAndDebug { get; private set; } = new(false);

    public ReactivePropertySlim<bool> CanUsage { get; private set; } = new(false);

    public ReactivePropertySlim<bool> CanRegistration { get; private set; } = new(true);

    private ReactivePropertySlim<int> RemainDays { get; set; } = new();

    private ReactivePropertySlim<ApprovalMessageStatus> ApprovalMessageState { get; set; } = new();

    #endregion Properties

    public MenuWindowViewModel()
    {
        try
        {
            // Must run before any WebLicenseActivator value is read below.
            WebActivatorUtils.Initialize(Settings.Default);
            UpdateLicense();
            // Offline, the window keeps the locally read license state and no login or update
            // check runs.
            if (!WebLicenseActivator.IsNetworkAvailable)
            {
                return;
            }

            WebLicenseActivator
                .GetLogin()
                .ContinueWith(task =>
                {
                    HandleTaskResult(
                        task,
                        UpdateLicense);
                })
                .ContinueWith(
                    _ =>
                    {
                        // Blocks the pool thread for 100 ms before the update check.
                        Task.Delay(100).Wait();
                        CheckUpdates();
                    },
                    TaskContinuationOptions.OnlyOnRanToCompletion);
        }
        catch (Exception e)
        {
            this.RaiseExceptionMessage(e);
        }
    }

    #region Method

    public void CanEnterPassword()
    {
        // Roll change is allowed only when the license permits use and the preference is global.
        CanRollChange.Value = CanUsage.Value && Preference.IsGlobal;
    }

    public void ShowPasswordDialog(Permissions requiredPermissions)
    {
        // 日本版は走らない
        if (Preference.IsJapan || CurrentPermissions.HasFlag(requiredPermissions))
        {
            return;
        }

        var dialog = new PasswordDialogViewModel()
        {
            RequiredPermissions = requiredPermissions,
            Parameter = Parameter,
        };

        Messenger.Raise(new TransitionMessage(dialog, "ShowPasswordDialog"));
    }

    public void ShowSelectModelWindow()
    {
        if (!CanUsage.Value)
        {
            return;
        }

        try
        {
            var dialog = new SelectModelWindowViewModel()
            {
                Parameter = Parameter,
            };

            Messenger.Raise(new TransitionMessage(dialog, "SelectModel"));

            // True only when the model selection was confirmed; the menu is then hidden while the
            // master window is shown.
            if (dialog.Response)
            {
                ViewVisibility.Value = Visibility.Hidden;
                Messenger.Raise(new TransitionMessage("MasterWindow"));
            }
        }
        catch (Exception e)
        {
            this.RaiseExceptionMessage(e);
        }
        finally
        {
            // Restores the menu after the master window returns or after a failure.
            ViewVisibility.Value = Visibility.Visible;
        }
    }


    public void ShowRegistrationWindow()
    {
        try
        {
            if (!CanRegistration.Value)
            {
                return;
            }

            Messenger.Raise(new TransitionMessage("Registration"));
        }
        catch (Exception e)
        {
            this.RaiseExceptionMessage(e);
        }
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    private void UpdateLicense()
    {
        // Called both on the UI thread and from the login continuation.
        RemainDays.Value = WebLicenseActivator.RemainDays;
        ApprovedAppRegion.Value = WebLicenseActivator.ApprovedAppRegion;
        CanUsage.Value = WebLicenseActivator.CanUsage;
        CanRegistration.Value = WebLicenseActivator.CanUserRegistration;
        ApprovalMessageState.Value = WebLicenseActivator.ApprovalMessageState;
    }

    private void CheckUpdates()
    {
        WebLicenseActivator
            .GetUpdate()
            .ContinueWith(task =>
                HandleTaskResult(
                    task,
                    () =>
                    {
                        // Result is read only after HandleTaskResult found no exception; false
                        // means no update is offered.
                        if (!task.Result)
                        {
                            return;
                        }

                        var dialog = new DownloadWindowViewModel();
                        Messenger.Raise(new TransitionMessage(dialog, "ShowDownloadWindow"));
                        if (dialog.Response)
                        {
                            // Accepting the download closes this window; declining undoes the
                            // recorded update check via RollbackUpdateHistory.
                            Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
                        }
                        else
                        {
                            WebLicenseActivator.RollbackUpdateHistory();
                        }
                    }));
    }

    private void HandleTaskResult(Task task, Action onSuccess)
    {
        // Exception is null unless the task faulted, in which case the AggregateException is
        // reported instead of running onSuccess.
        if (task.Exception is null)
        {
            onSuccess();
        }
        else
        {
            this.RaiseExceptionMessage(task.Exception);
        }
    }

    #endregion Method
}
