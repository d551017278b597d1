using System;
using System.Windows;
using Livet;
using Livet.Messaging;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceTool.WebActivation;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;
using Unity;
using static ServiceToolUart.Properties.Resources;

namespace ServiceToolUart.ViewModels
{
    public class SplashWindowViewModel : ViewModel
    {
        public static string ProductName => ServiceToolUart.Properties.Resources.SoftwareTitle;
        public static string Version => FormatVersion.AsFormat(AppUtils.GetFileVersion());
        public static string Expirationdate { get; }
        public static string Copyright => AppUtils.GetCopyright();
        private Permissions CurrentPermissions { get => Parameter.Permission.Value; set => Parameter.Permission.Value = value; }
        public ReactivePropertySlim<bool> CanRollChange { get; set; } = new(true);
        public ReactivePropertySlim<bool> CanRollChangeAndDebug { get; set; } = new(false);
        public ReactiveCommand EnterCommand { get; } = new();
        [Dependency]
        public Models.IParameter Parameter { get; set; }

        /// <summary>
        /// The expiry message is read once, when the type is first used.
        /// </summary>
        static SplashWindowViewModel()
        {
            Expirationdate = WebLicenseActivator.ExpirationdateMessage;
        }

        public SplashWindowViewModel()
        {
            EnterCommand.Subscribe(() =>
            {
                Messenger.Raise(new TransitionMessage("WindowClose"));
            }).AddTo(CompositeDisposable);
        }

        public void ShowPasswordDialog(Permissions requiredPermissions)
        {
            // HasFlag is true only when every required flag is already set, and in that case no
            // dialog opens.
            if (CurrentPermissions.HasFlag(requiredPermissions)) return;
            // The dialog model receives this view model's IParameter and is handed to the view
            // through the messenger, keyed by this method's name.
            var passwordModel = new PasswordDialogViewModel { RequiredPermissions = requiredPermissions, Parameter = Parameter };
            Messenger.Raise(new TransitionMessage(passwordModel, nameof(ShowPasswordDialog)));
        }
    }
}
