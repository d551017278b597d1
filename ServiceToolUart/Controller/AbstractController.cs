/*
 * Base for controllers whose work lives in an overridden Execute, run either on a dedicated
 * background thread through Start or on the thread pool through BeginExecute. Progress and state
 * notifications go through the OnProcessStateChange and OnProgressChange overloads, and every
 * overload funnels into its event-args version. Those versions call the handlers directly on the
 * current thread, or post them through SynchronizingObject when one is set, so the handlers run
 * wherever that object dispatches them. Stop acts only on the thread made by Start.
 */
using System.ComponentModel;

namespace ServiceToolUart.Controller
{
    /// <summary>
    /// データ処理コントローラの抽象クラスです。
    /// </summary>
    public abstract class AbstractController : IController
    {
        #region パブリックプロパティ

        /// <summary>
        /// 実行中スレッド
        /// </summary>
        protected Thread WorkerThread { get; private set; }

        /// <summary>
        /// メソッドを実行するスレッドを制御するオブジェクトを取得または設定します。
        /// </summary>
        public ISynchronizeInvoke? SynchronizingObject { get; set; }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// メインとなるメソッドを実行します。
        /// </summary>
        public abstract void Execute();

        /// <summary>
        /// スレッドを開始します
        /// </summary>
        public virtual void Start()
        {
            // Each call makes a new thread and replaces the stored one, so a second Start leaves
            // the earlier thread running with no reference kept. IsBackground means the thread
            // does not keep the process alive when it exits.
            this.WorkerThread = new Thread(this.Execute)
            {
                Name = "Execute",
                IsBackground = true,
                Priority = ThreadPriority.Normal
            };

            this.WorkerThread.Start();
        }

        /// <summary>
        /// スレッドを中止します
        /// </summary>
        public virtual void Stop()
        {
            // Interrupt does not abort the thread; it raises ThreadInterruptedException only when
            // the thread blocks in a sleep, wait or join, so Execute must reach such a point and
            // let the exception end it. Before any Start, the null-conditional makes this a no-op.
            if (this.WorkerThread?.IsAlive == true)
            {
                this.WorkerThread?.Interrupt();
            }
        }

        /// <summary>
        /// 非同期版のExecuteを実行します。
        /// </summary>
        public virtual void BeginExecute()
        {
            // The task is discarded and WorkerThread is not set, so Stop cannot reach work started
            // here, and exceptions thrown by Execute stay inside the task.
            _ = Task.Run(this.Execute);
        }

        #endregion

        #region イベント

        /// <summary>
        /// プロセスの状態が変化した場合に実行される処理です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ProcessStateChangedEventHandler(object sender, ProcessStateChangedEventArgs e);

        /// <summary>
        /// 処理の進捗状況が変化した場合に実行される処理です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ProgressChangedEventHandler(object? sender, ProgressChangedEventArgs e);

        /// <summary>
        /// Backing delegate for the explicit add and remove accessors, kept as a field so the
        /// raiser methods can test it for null and hand it to BeginInvoke.
        /// </summary>
        private ProcessStateChangedEventHandler processStateChanged;
        public event ProcessStateChangedEventHandler ProcessStateChanged
        {
            add { this.processStateChanged += value; }
            remove { this.processStateChanged -= value; }
        }

        private ProgressChangedEventHandler progressChanged;
        public event ProgressChangedEventHandler ProgressChanged
        {
            add { this.progressChanged += value; }
            remove { this.progressChanged -= value; }
        }

        #endregion

        #region イベント、メソッド送信メソッド

        /// <summary>
        /// プロセスの状態が変化したイベントを発生させます。
        /// </summary>
        
        protected virtual void OnProcessStateChange(ProcessState state)
        {
            this.OnProcessStateChange(state, String.Empty);
        }
        
        protected virtual void OnProcessStateChange(ProcessState state, String message)
        {
            this.OnProcessStateChange(new ProcessStateChangedEventArgs(state, message));
        }

        protected virtual void OnProcessStateChange(ProcessState state, Exception ex)
        {
            this.OnProcessStateChange(new ProcessStateChangedEventArgs(state, ex));
        }

        protected virtual void OnProcessStateChange(ProcessState state, String message, Exception ex)
        {
            this.OnProcessStateChange(new ProcessStateChangedEventArgs(state, message, ex));
        }

        /// <summary>
        /// With no subscribers nothing happens. With SynchronizingObject set, BeginInvoke queues
        /// the call and returns at once, so handlers run later and the caller does not wait for
        /// them; otherwise handlers run synchronously on the current thread, typically the one
        /// running Execute.
        /// </summary>
        protected virtual void OnProcessStateChange(ProcessStateChangedEventArgs e)
        {
            if (this.processStateChanged == null) return;

            if (SynchronizingObject != null)
            {
                SynchronizingObject.BeginInvoke(this.processStateChanged, new object[] { this, e });
            }
            else
            {
                this.processStateChanged(this, e);
            }
        }

        /// <summary>
        /// 処理の進捗状況が変化したイベントを発生させます。
        /// <param name="percentage">進捗率</param>
        /// </summary>
        protected virtual void OnProgressChange(Int32 percentage)
        {
            // The overloads without a message pass String.Empty, never null.
            this.OnProgressChange(percentage, String.Empty);
        }
        protected virtual void OnProgressChange(Int32 percentage, String message)
        {
            this.OnProgressChange(new ProgressChangedEventArgs(percentage, message));
        }


        protected virtual void OnProgressChange(ProgressChangedEventArgs e)
        {
            if (this.progressChanged == null) return;

            if (SynchronizingObject != null)
            {
                SynchronizingObject.BeginInvoke(this.progressChanged, new object[] { this, e });
            }
            else
            {
                this.progressChanged(this, e);
            }
        }

        #endregion
    }
}
