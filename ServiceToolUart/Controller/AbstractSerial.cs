/*
 * Wraps a SerialPort configured from a SerialSettingBase. Open copies every setting into the port
 * only while it is closed, so a changed SerialSetting takes effect on the next open. Read and
 * Write pass straight through to the port, and Dispose releases it once.
 */
using ServiceToolUart.Entity;
using System.IO.Ports;

namespace ServiceToolUart.Controller
{
    /// <summary>
    /// 通信制御の抽象クラスです。
    /// </summary>
    public abstract class AbstractSerial : IDevice, IDisposable
    {
        /// <summary>
        /// Created once per instance and reused across Close and Open.
        /// </summary>
        protected SerialPort SerialPort { get; }

        /// <summary>
        /// Can be replaced at any time, but it is read only by Open.
        /// </summary>
        public SerialSettingBase SerialSetting { get; set; }
        public bool IsOpen { get => SerialPort.IsOpen; }

        private bool disposedValue;

        public AbstractSerial() : this(new SerialSettingBase()) { }

        public AbstractSerial(SerialSettingBase setting)
        {
            SerialPort = new SerialPort();
            SerialSetting = setting;
        }

        /// <summary>
        /// ポートのオープン処理を行います。
        /// </summary>
        public virtual void Open()
        {
            // Opening an already open port does nothing, so settings are not reapplied; callers
            // close first to apply new ones, as AbstractQueuingController.Start does.
            if (!IsOpen)
            {
                SerialPort.PortName = SerialSetting.PortName;
                SerialPort.BaudRate = SerialSetting.BaudRate;
                SerialPort.Parity = SerialSetting.Parity;
                SerialPort.DataBits = SerialSetting.DataBits;
                SerialPort.StopBits = SerialSetting.StopBits;
                SerialPort.Handshake = SerialSetting.HandShake;
                SerialPort.ReadBufferSize = SerialSetting.ReadBufferSize;
                SerialPort.WriteBufferSize = SerialSetting.WriteBufferSize;
                SerialPort.ReadTimeout = SerialSetting.ReadTimeout;
                SerialPort.WriteTimeout = SerialSetting.WriteTimeout;
                SerialPort.DtrEnable = SerialSetting.DtrEnable;
                SerialPort.RtsEnable = SerialSetting.RtsEnable;

                // SerialPort.Open throws when the named port cannot be opened.
                SerialPort.Open();
            }
        }

        /// <summary>
        /// ポートのクローズ処理を行います。
        /// </summary>
        public virtual void Close()
        {
            if (IsOpen)
            {
                SerialPort.Close();
            }
        }

        /// <summary>
        /// データを読み取ります。
        /// </summary>
        /// <param name="buffer">読み取ったデータの格納先</param>
        /// <param name="offset">受信バッファの書き込み位置</param>
        /// <param name="count">データの読み取り数の上限</param>
        /// <returns></returns>
        public virtual int Read(byte[] buffer, int offset, int count)
        {
            // Blocks until at least one byte arrives and returns the count read, up to count; if
            // ReadTimeout passes first it throws TimeoutException.
            return SerialPort.Read(buffer, offset, count);
        }

        /// <summary>
        /// データを書き込みます。
        /// </summary>
        /// <param name="buffer">送信バッファから送信するバイト配列</param>
        /// <param name="offset">送信データが格納されているバッファ内のバイト位置</param>
        /// <param name="count">書き込むバイト数</param>
        public virtual void Write(byte[] buffer, int offset, int count)
        {
            // Throws TimeoutException if the write does not finish within WriteTimeout.
            SerialPort.Write(buffer, offset, count);
        }

        /// <summary>
        /// リソースを開放します。
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // disposedValue turns repeat calls into no-ops.
            if (!disposedValue)
            {
                if (disposing)
                {
                    // マネージド状態を破棄します (マネージド オブジェクト)
                    SerialPort.Dispose();
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// リソースを開放します。
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Tells the GC that no finalizer needs to run for this object.
            GC.SuppressFinalize(this);
        }
    }
}
