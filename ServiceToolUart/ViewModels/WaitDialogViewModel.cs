/*
 * Animates a row of dots while a wait dialog is shown. Becoming visible rebuilds a cancellation
 * token and an unstarted task, then starts the task. The task steps RunningCount and writes the
 * matching dot text into BusyingCountText every 300 ms until it sees cancellation. Becoming
 * hidden, or disposal, cancels it. The rented dot array is returned to the shared pool by the task
 * when it observes cancellation. CloseWindow raises the close message on the UI dispatcher, so it
 * can be called from any thread.
 */
using System.Buffers;
using System.Threading;
using System.Threading.Tasks;
using Livet;
using Livet.Messaging.Windows;
using Reactive.Bindings;

namespace ServiceToolUart.ViewModels
{
    public sealed class WaitDialogViewModel : ViewModel
    {
        #region Properties

        public ReactivePropertySlim<string> BusyingCountText { get; private set; } = new(".");

        #endregion

        #region Fields

        /// <summary>
        /// 処理中「.」のカウント文字列
        /// </summary>
        private string[] _runningDotTexts = null!;

        private Task? BusyingTask { get; set; }

        private int RunningCount { get; set; } = 0;

        private CancellationTokenSource? BusyingToken { get; set; }

        #endregion

        #region Constructor

        public WaitDialogViewModel()
        {
        }

        #endregion

        #region Event method

        protected override void Dispose(bool disposing)
        {
            BusyingToken?.Cancel();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The argument is the new visibility boxed as object; any other value is ignored.
        /// </summary>
        public void VisibleChanged(object isVisibled)
        {
            if (isVisibled is System.Windows.Visibility visibility)
            {
                if (visibility == System.Windows.Visibility.Visible)
                {
                    Initialize();
                    RunningCount = 0;
                    BusyingTask?.Start();
                }
                else
                {
                    BusyingToken?.Cancel();
                }
            }
        }

        public void CloseWindow()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
            });
        }

        #endregion

        #region method

        private void Initialize()
        {
            if (BusyingTask?.IsCompleted == false)
            {
                BusyingToken?.Cancel();
                // A still-running task is cancelled and given 400 ms, longer than one 300 ms tick,
                // to notice the token before the old task and token are disposed.
                Task.Delay(400).Wait();
            }
            BusyingTask?.Dispose();
            BusyingToken?.Dispose();

            RunningCount = 0;
            // The pool may hand back a longer array; only the first four slots are filled and
            // read.
            _runningDotTexts = ArrayPool<string>.Shared.Rent(4);
            _runningDotTexts[0] = $"   ";
            _runningDotTexts[1] = $".  ";
            _runningDotTexts[2] = $".. ";
            _runningDotTexts[3] = $"...";

            BusyingToken = new CancellationTokenSource();
            BusyingTask = new Task(() =>
            {
                while (true)
                {
                    if (BusyingToken.IsCancellationRequested)
                    {
                        // The array is returned, with its contents cleared, only here, when
                        // cancellation is observed.
                        ArrayPool<string>.Shared.Return(_runningDotTexts, true);
                        return;
                    }

                    // The index cycles 1, 2, 3, 1, …: from 0 it goes to 1 and after 3 it wraps to
                    // 1, so the text shows ".  ", ".. ", "..." in turn.
                    RunningCount = (RunningCount > 2) ? 1 : RunningCount + 1;
                    BusyingCountText.Value = _runningDotTexts[RunningCount];
                    Task.Delay(300).Wait();
                }
            }, BusyingToken.Token);
        }

        #endregion
    }
}
