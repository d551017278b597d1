/*
 * Checks a password typed into a dialog against the fixed string for the requested permission
 * level and, on a match, adds that level to the shared Parameter.Permission flags. InputCommand
 * runs OKAction, which closes the window whether or not the text matched.
 */
using Livet;
using Livet.Messaging;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using System;

namespace ServiceToolUart.ViewModels
{
    public class PasswordDialogViewModel : ViewModel
    {
        public IParameter Parameter { get; set; }

        public Permissions RequiredPermissions { get; set; }

        public ReactiveProperty<string> TextPassword { get; set; } = new(string.Empty);

        public ReactiveCommand InputCommand { get; } = new ReactiveCommand();

        public PasswordDialogViewModel() => InputCommand.Subscribe(() => OKAction()).AddTo(CompositeDisposable);

        public void OKAction()
        {
            try
            {
                // Ordinal comparison, so case and culture both matter.
                if (GetCorrectPassword().Equals(TextPassword.Value, StringComparison.Ordinal))
                {
                    Parameter.Permission.Value |= RequiredPermissions;
                }
                _ = Messenger.Raise(new TransitionMessage("WindowClose"));
            }
            catch (Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Only a single Dyna, Developer or Repair value has a password; any other value, including
        /// combined flags, throws, so OKAction reports the error and the window stays open.
        /// </summary>
        private string GetCorrectPassword() => RequiredPermissions switch
        {
            Permissions.Dyna => "<PASSWORD_LEVEL_1>",
            Permissions.Developer => "<PASSWORD_LEVEL_2>",
            Permissions.Repair => "<PASSWORD_LEVEL_3>",
            _ => throw new InvalidOperationException()
        };
    }
}
