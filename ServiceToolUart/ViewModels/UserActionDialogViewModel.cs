/*
 * Holds the action chosen in a dialog, set through SetUserAction and read back from Response.
 */
using Livet;
using Livet.Messaging;
using Livet.Messaging.Windows;
using ServiceToolUart;

namespace ServiceToolUart.ViewModels
{
    public class UserActionDialogViewModel : ViewModel
    {
        public UserAction Response { get; set; }
        public UserActionDialogViewModel()
        {
           
        }

        public void SetUserAction(UserAction action) => Response = action;
    }
}
