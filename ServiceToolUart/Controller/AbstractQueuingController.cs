/*
 * Runs serial I/O on one background thread that alternates between reading and writing. Start
 * reopens the port and launches the thread. Each pass waits 10 ms, reads whatever arrived into a
 * pooled buffer and hands a copy to Enqueue, then takes at most one message from Dequeue and
 * writes it. Subclasses own the queues behind Enqueue and Dequeue, which run on the worker thread.
 * Stop and Dispose raise the stop flag and wait for the thread before closing the port and
 * returning the buffer to ArrayPool.
 */
using ServiceToolUart.Entity;
using System.Buffers;
using System.IO.Ports;

namespace ServiceToolUart.Controller
{
    /// <summary>
    /// 通信制御の抽象クラスです。
    /// </summary>
    public abstract class AbstractQueuingController : AbstractSerial
    {
        /// <summary>
        /// Rented by the worker thread and returned by Stop or Dispose only after that thread has
        /// been joined.
        /// </summary>
        private byte[] ReadBuffer;
        /// <summary>
        /// Checked by the worker at the top of each pass, so a pass blocked in a read notices it
        /// only after the read returns.
        /// </summary>
        private bool _isStoped;
        private Thread? _thread;

        /// <summary>
        /// 受信キューに受信バイト配列を格納します。
        /// </summary>
        /// <param name="receivedBytes"></param>
        protected abstract void Enqueue(byte[] receivedBytes);

        /// <summary>
        /// 送信キューから送信データを取り出します。
        /// </summary>
        /// <returns>送信データ</returns>
        protected abstract byte[] Dequeue();

        protected AbstractQueuingController() : this(new SerialSettingBase()) { }
        protected AbstractQueuingController(SerialSettingBase setting) : base(setting) { }

        /// <summary>
        /// 開始処理です。
        /// </summary>
        public virtual void Start()
        {
            // Stops and waits indefinitely for any earlier worker so two threads never share the
            // port, then reopens so the current settings apply.
            _isStoped = true;
            _thread?.Join(-1);

            if (IsOpen)
            {
                Close();
            }
            Open();

            _isStoped = false;
            _thread = new Thread(BackgroundWorkerMethod);
            // A background thread does not keep the process alive on exit.
            _thread.IsBackground = true;
            _thread.Priority = ThreadPriority.Normal;
            _thread.Start();
        }

        /// <summary>
        /// 終了処理です。
        /// </summary>
        public virtual void Stop()
        {
            _isStoped = true;
            _thread?.Join(-1);

            if (IsOpen)
            {
                Close();
            }

            if (ReadBuffer != null)
            {
                // Returned with clearArray true so received bytes do not stay in the shared pool.
                ArrayPool<byte>.Shared.Return(ReadBuffer, true);
                ReadBuffer = null;
            }
        }

        /// <summary>
        /// バックグラウンド処理です
        /// </summary>
        private void BackgroundWorkerMethod()
        {
            // 配列プールからデータを受信するための配列を確保(自前でバッファリングを行うため)
            ReadBuffer = ArrayPool<byte>.Shared.Rent(SerialSetting.ReadBufferSize);
            // cont counts consecutive read timeouts and resets after a successful read.
            var cont = 0;
            var isReActive = false;

            // ポートが閉じるまでバッファからデータ読み取りと書き込みを行う
            while (true)
            {
                byte[] sendData;

                try
                {
                    Task.Delay(10).Wait();
                    if (_isStoped)
                    {
                        break;
                    }

                    // Set by a caught port error; the port is closed and reopened after 100 ms. If
                    // Open throws one of the caught exceptions, the flag stays set and the next
                    // pass retries.
                    if (isReActive)
                    {
                        // ポートを再接続します。
                        Task.Delay(100).Wait();
                        if (IsOpen)
                        {
                            Close();
                        }
                        Open();
                        isReActive = false;
                    }

                    // 受信データがあれば受信キューに追加
                    var count = base.Read(ReadBuffer, 0, SerialSetting.ReadBufferSize);
                    // Only the bytes actually read are copied, so the queue gets a right-sized
                    // array and ReadBuffer can be reused next pass.
                    var receivedBytes = new byte[count];
                    ReadBuffer.AsSpan().Slice(0, count).CopyTo(receivedBytes);
                    Enqueue(receivedBytes);
                    cont = 0;
                }
                catch (TimeoutException)
                {
                    // A timeout is normal when nothing arrived; the pass still goes on to the send
                    // step.
                    cont++;
                }
                catch (OperationCanceledException)
                {
                    isReActive = true;
                }
                catch (InvalidOperationException)
                {
                    isReActive = true;
                }
                catch (FileNotFoundException)
                {
                    isReActive = true;
                }

                // 送信キューにデータがあれば、通信ポートに送信する
                sendData = Dequeue();
                if (sendData != null)
                {
                    try
                    {
                        base.Write(sendData, 0, sendData.Length);
                    }
                    catch (InvalidOperationException)
                    {
                        isReActive = true;
                    }
                    catch (IOException)
                    {
                        isReActive = true;
                    }
                }
            }
        }

        /// <summary>
        /// リソースを開放します。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Stops the worker before disposing the port so the thread is not left reading from a
            // disposed port.
            _isStoped = true;
            _thread?.Join(-1);

            base.Dispose(disposing);

            if (ReadBuffer != null)
            {
                ArrayPool<byte>.Shared.Return(ReadBuffer, true);
                ReadBuffer = null;
            }
        }
    }
}
