/*
 * Backs the registration dialog: IsLicensed carries the flag given at construction, and
 * ButtonCommand stores its parameter in CanRegistration before closing through "CloseDialog".
 * ClickURL opens a link through ProcessUtil and shows any failure as a message rather than letting
 * it escape.
 */
using System;
using Livet;
using Livet.Messaging;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;
namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// UserRegistrationDialogのViewModelです
    /// </summary>
    public class UserRegistrationDialogViewModel : ViewModel
    {
        public ReactiveCommand ButtonCommand { get; } = new ReactiveCommand();

        public bool IsLicensed { get; private set; }

        public bool CanRegistration { get; private set; }

        public UserRegistrationDialogViewModel(bool licensed = false)
        {
            IsLicensed = licensed;

            ButtonCommand
                .Subscribe<object>(x =>
                {
                    // The command parameter must be a boxed bool; null or any other type makes
                    // this cast throw inside the subscription.
                    CanRegistration = (bool)x;
                    Messenger.Raise(new TransitionMessage("CloseDialog"));
                })
                .AddTo(CompositeDisposable);
        }

        public void ClickURL(string url)
        {
            try
            {
                ProcessUtil.StartURI(url);
            }
            catch (Exception ex)
            {
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
        }
        
    }
}
