/*
 * Extends the controller base with two more events for conversion and output work:
 * ConvertStateChanged and DataProgressChanged. Every OnConvertStateChange overload builds a
 * ConvertStateChangedEventArgs and hands it to the args version. That version follows the same
 * rule as the base raisers: it posts through SynchronizingObject when one is set, and otherwise
 * calls the handlers on the current thread.
 */
using ServiceToolUart.Entity;

namespace ServiceToolUart.Controller
{
    /// <summary>
    /// データ変換／出力コントローラの抽象クラスです。
    /// </summary>
    public abstract class AbstractOutputController : AbstractController
    {
        #region パブリックイベント

        protected ConvertController.ConvertStateChangedEventHandler convertStateChanged;
        public event ConvertController.ConvertStateChangedEventHandler ConvertStateChanged
        {
            add { this.convertStateChanged += value; }
            remove { this.convertStateChanged -= value; }
        }

        /// <summary>
        /// This class adds no raiser for this event; the protected field lets derived classes
        /// invoke it themselves, and OnConvertStateChange below shows the null and
        /// SynchronizingObject checks the other raisers use.
        /// </summary>
        protected ProgressChangedEventHandler dataProgressChanged;
        public event ProgressChangedEventHandler DataProgressChanged
        {
            add { this.dataProgressChanged += value; }
            remove { this.dataProgressChanged -= value; }
        }

        #endregion

        #region イベント発生用プロテクテッドメソッド

        /// <summary>
        /// データ変換／出力プロセスの状態が変化した時に発生するイベントです。
        /// </summary>
        protected void OnConvertStateChange(ProcessState state)
        {
            this.OnConvertStateChange(new ConvertStateChangedEventArgs(state));
        }
        protected void OnConvertStateChange(ProcessState state, Exception ex)
        {
            this.OnConvertStateChange(new ConvertStateChangedEventArgs(state, ex));
        }
        protected void OnConvertStateChange(ProcessState state, String source, String destination)
        {
            this.OnConvertStateChange(new ConvertStateChangedEventArgs(state, source, destination));
        }
        protected void OnConvertStateChange(ProcessState state, String source, String destination, Exception ex)
        {
            this.OnConvertStateChange(new ConvertStateChangedEventArgs(state, source, destination, ex));
        }

        /// <summary>
        /// Not virtual, unlike the base raisers, so derived classes cannot change how this event is
        /// dispatched.
        /// </summary>
        protected void OnConvertStateChange(ConvertStateChangedEventArgs e)
        {
            if (this.convertStateChanged == null) return;

            if (this.SynchronizingObject != null)
            {
                this.SynchronizingObject.BeginInvoke(this.convertStateChanged, new object[] { this, e });
            }
            else
            {
                this.convertStateChanged(this, e);
            }
        }

        #endregion
    }
}
