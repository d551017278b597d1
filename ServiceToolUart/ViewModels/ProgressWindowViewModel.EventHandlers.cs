/*
 * Handles the progress window's events: the window closes one second after the process ends, and
 * progress updates are written to ProgressValue as a fraction.
 */
using System.Windows;
using Livet;
using Livet.Messaging.Windows;
using ServiceToolUart.Controller;
using ServiceToolUart;
using System.Windows.Threading;
using System.Threading.Tasks;
using ProgressChangedEventArgs = ServiceToolUart.Controller.ProgressChangedEventArgs;

namespace ServiceToolUart.ViewModels
{
    public partial class ProgressWindowViewModel : ViewModel
    {
        /// <summary>
        /// 操作状態が変更した際の処理
        /// </summary>
        public virtual void ProcessStateChanged(object sender, ProcessStateChangedEventArgs e)
        {
            // Only Completed, Error and Cancel close the window; other states are ignored.
            switch (e.State)
            {
                case ProcessState.Completed:
                    // The one-second wait blocks the thread that raised the event.
                    Task.Delay(1000).Wait();
                    // Dispatcher.Invoke runs the close on the UI thread, because the event may be
                    // raised from another thread.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.Messenger.Raise(new WindowActionMessage(WindowAction.Close, @"WindowMessageAction"));
                    });
                    break;
                case ProcessState.Error:
                    Task.Delay(1000).Wait();
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.Messenger.Raise(new WindowActionMessage(WindowAction.Close, @"WindowMessageAction"));
                    });
                    break;
                case ProcessState.Cancel:
                    Task.Delay(1000).Wait();
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.Messenger.Raise(new WindowActionMessage(WindowAction.Close, @"WindowMessageAction"));
                    });
                    break;
            }
        }
        /// <summary>
        /// プログレスバーが変更した際の処理
        /// </summary>
        public virtual void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.ProgressValue.Value != e.Percentage)
            {
                // The percentage is stored as a fraction, so 50 becomes 0.5.
                this.ProgressValue.Value = (double)e.Percentage / 100;
            }
        }
    }
}
