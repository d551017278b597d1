/*
 * Backs the window that offers an update, showing the application name and version text from
 * WebLicenseActivator. ShowDownloadDialog opens the progress window through a Livet transition and
 * then sets Response to true only if the update ended in the Restart state; CancelButtonClick sets
 * it false. Both paths always raise "WindowClose", so the caller reads Response after this window
 * is gone.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using Livet;
using Livet.Messaging;
using Livet.Messaging.Windows;
using ServiceTool.WebActivation;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
namespace ServiceToolUart.ViewModels
{
    // The update client's own states; ServiceToolUart.ProcessState would otherwise take the name.
    using ProcessState = ServiceTool.WebActivation.ProcessState;

    /// <summary>
    /// DownloadWindowのViewModelです
    /// </summary>
    public class DownloadWindowViewModel : ViewModel
    {
        public ReactiveCommand EnterCommand { get; } = new ReactiveCommand();

        public bool Response { get; private set; }

        public static string ApplicationName => WebLicenseActivator.ApplicationName;

        public static string VersionInformation => WebLicenseActivator.UpdateSetupInfo.FileInfoText;

        public DownloadWindowViewModel()
        {
            EnterCommand
                .Subscribe(() =>
                {
                    Messenger.Raise(new TransitionMessage("WindowClose"));
                })
                .AddTo(CompositeDisposable);
        }

        public void ShowDownloadDialog()
        {
           try
           {
               var vm = new DownloadProgressWindowViewModel();
               // The next line reads vm.ProcessState right after this call returns, so Response
               // reflects whatever state the progress window last received.
               Messenger.Raise(new TransitionMessage(vm, "ShowProgress"));
               Response = vm.ProcessState is ProcessState.Restart;
           }
           catch (Exception ex)
           {
               // Any failure creating or showing the progress window is reported and treated as a
               // declined download.
               this.RaiseExceptionMessage(ex, "InformationMessage", true);
               Response = false;
           }
           finally
           {
               Messenger.Raise(new TransitionMessage("WindowClose"));
           }
        }

        public void CancelButtonClick()
        {
            try
            {
                Response = false;
            }
            catch(Exception ex)
            {
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
            finally
            {
                Messenger.Raise(new TransitionMessage("WindowClose"));
            }
        }
    }
}
