/*
 * Drives the update progress window. The constructor subscribes to an UpdateController's state and
 * progress events and prepares a dot animation loop; Initialize then starts both the controller
 * and that loop. State events swap the localized texts and switch the animation on or off. For
 * Completed, Cancelled and Restart they pause or show a message, then close the window through the
 * UI dispatcher. Progress events turn the percentage into a 0–1 fraction and format a status line
 * when file details are present. The last state stays readable after closing, which
 * DownloadWindowViewModel uses to decide whether a restart follows.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Livet;
using Livet.Messaging;
using Livet.Messaging.Windows;
using ServiceTool.WebActivation;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;
using Reactive.Bindings;
using System.Buffers;
using System.Text;
namespace ServiceToolUart.ViewModels
{
    // The update client's own states; ServiceToolUart.ProcessState would otherwise take the name.
    using ProcessState = ServiceTool.WebActivation.ProcessState;

    /// <summary>
    /// DownloadProgressWindowのViewModelです
    /// </summary>
    public class DownloadProgressWindowViewModel : ViewModel
    {
        public Action Execute { get; }

        /// <summary>
        /// Last state reported by the controller; the caller reads it after the window closes, and
        /// Restart there means the download should lead to a restart.
        /// </summary>
        public ProcessState ProcessState { get; private set; }

        private Task RunningTask { get; set; }
        
        /// <summary>
        /// Gate for the animation: the Initialize state turns it on, Cancelled and Restart turn it
        /// off, and the loop keeps ticking either way, only skipping the text update.
        /// </summary>
        private bool ExecuteRunningCount { get; set; } = false;

        public ReactivePropertySlim<double> ProgressValue { get; private set; } = new ReactivePropertySlim<double>();
        
        public ReactivePropertySlim<string> ProgressText { get; private set; } = new ReactivePropertySlim<string>();
        
        public ReactivePropertySlim<string> RunningText { get; private set; } = new ReactivePropertySlim<string>();
        
        public ReactivePropertySlim<string> StatusText { get; private set; } = new ReactivePropertySlim<string>();

        private readonly CancellationTokenSource _taskCancellationToken = new();

        public DownloadProgressWindowViewModel()
        {
            
            controller = new UpdateController();

            controller.ProcessStateChanged += (s, e) => ProcessStateChanged(s, e);
            controller.ProgressChanged += (s, e) => ProgressChanged(s, e);

            // The pool may hand back a longer array; only the first four slots are filled and
            // used, and the array goes back to the pool on disposal.
            _runningDotTexts =  ArrayPool<string>.Shared.Rent(4);

            _runningDotTexts[0] = "   ";
            _runningDotTexts[1] = ".  ";
            _runningDotTexts[2] = ".. ";
            _runningDotTexts[3] = "...";
            
            // Created cold with new Task so nothing runs until Initialize calls Start; the loop
            // polls the token every 250 ms, so cancellation takes effect within one tick.
            RunningTask = new Task(() =>
            {
                while (true)
                {
                    if (_taskCancellationToken.IsCancellationRequested)
                        break;

                    if (ExecuteRunningCount)
                    {
                        // Trace from 0: 1, 2, 3, then back to 1, so the loop cycles ".", "..",
                        // "..." at 250 ms a frame.
                        _runningCount = (_runningCount > 2) ? 1 : _runningCount + 1;
                        RunningText.Value = _runningDotTexts[_runningCount];
                    }

                    Task.Delay(250).Wait();

                }
            }, _taskCancellationToken.Token);

            // Runs when the ViewModel's CompositeDisposable is disposed: stops the animation loop,
            // then returns the rented array to the shared pool.
            CompositeDisposable.Add(() =>
            {
                _taskCancellationToken.Cancel();
                _taskCancellationToken.Dispose();
                ArrayPool<string>.Shared.Return(_runningDotTexts);
                    
                if (controller is not null)
                {
                        
                    controller.ProcessStateChanged -= (s, e) => ProcessStateChanged(s, e);
                    controller.ProgressChanged -= (s, e) => ProgressChanged(s, e);

                }
            });

        }

        /// <summary>
        /// The controller starts before the loop, so the Initialize state may set the gate before
        /// the loop's first pass reads it.
        /// </summary>
        public void Initialize()
        {
            controller?.Start();
            RunningTask?.Start();
        }

        public virtual void ProcessStateChanged(object sender, UpdateProcessStateChangedEventArgs e)
        {
            ProcessState = e.State;

            switch (e.State)
            {
                case ProcessState.Initialize:
                    // Resetting to 0 makes the next tick show one dot rather than resuming
                    // mid-cycle.
                    _runningCount = 0;
                    ExecuteRunningCount = true;
                    break;
                
                case ProcessState.Downloading:
                    ProgressText.Value = L10n.Localize("DownloadProgressWindow_Downloading");
                    StatusText.Value = string.Empty;
                    break;
                
                case ProcessState.Extracting:
                    ProgressText.Value = L10n.Localize("DownloadProgressWindow_Extracting");
                    StatusText.Value = string.Empty;
                    break;
                
                case ProcessState.Completed:
                    // Waits one second so the finished progress stays visible; Wait blocks
                    // whichever thread raised the event.
                    Task.Delay(1000).Wait();
                    CloseWindow();
                    break;
                
                case ProcessState.Cancelled:
                    ExecuteRunningCount = false;
                    Task.Delay(500).Wait();
                    // Shows the exception carried by the event through the "InformationMessage"
                    // key, then closes; ProcessState stays Cancelled, so the caller sees no
                    // restart.
                    this.RaiseExceptionMessage(e.Exception, "InformationMessage", true);
                    CloseWindow();
                    break;
                
                case ProcessState.Restart:
                    ExecuteRunningCount = false;
                    // Informs the user that the application will be updated before closing;
                    // ProcessState keeps Restart for the caller.
                    Messenger.Raise(new InformationMessage(
                        text: L10n.Localize("DownloadProgressWindow_UpdateApplicationMessage"),
                        caption: AppUtils.GetProductName(),
                        image: MessageBoxImage.Information,
                        messageKey: "InformationMessage"));

                    CloseWindow();
                    break;

                default :
                    break;
            }
        }

        private CompositeFormat _compositeFormatStatus;
        
        /// <summary>
        /// Parsed once, on the first progress event with file details, from the text localized at
        /// that moment; arguments 0, 1 and 2 are FileLength, FileSize and the percentage.
        /// </summary>
        private CompositeFormat CompositeFormatStatus => _compositeFormatStatus ??= CompositeFormat.Parse(L10n.Localize("DownloadProgressWindow_ProcessStatus"));

        public virtual void ProgressChanged(object sender, UpdateProgressChangedEventArgs e)
        {
            // Example: Percentage 45 gives 0.45; the cast makes the division fractional.
            ProgressValue.Value = (double) e.Percentage / 100;

            if (e.HasFileInfo)
            {
                // A null provider formats with the current culture.
                StatusText.Value =
                    string.Format(
                        null, 
                        CompositeFormatStatus, 
                        e.FileLength, 
                        e.FileSize, 
                        (double) e.Percentage);
            }
        }

        #region Event Action

        public void CancelButtonClick()
        {
            controller.Stop();
        }

        public void CloseWindow()
        {
            // Invoke marshals the close onto the UI thread and waits for it, so the state handlers
            // can call this from any thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Messenger.Raise(new WindowActionMessage(
                    WindowAction.Close,
                    "WindowMessageAction"));
            });
        }

        #endregion

        #region local

        private readonly UpdateController controller;

        private int _runningCount;
        
        private string[] _runningDotTexts;

        #endregion

    }
}
