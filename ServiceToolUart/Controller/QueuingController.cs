/*
 * Implements the queue hooks with two Queue<byte[]> objects shared with the calling code, each
 * locked on itself so the worker thread and callers can use them together. Both queues come from
 * the initializer and must be set before Start, and callers touching a queue should lock on that
 * queue too.
 */
using ServiceToolUart.Entity;

namespace ServiceToolUart.Controller
{
    /// <summary>
    /// 通信制御クラスです。
    /// </summary>
    public class QueuingController : AbstractQueuingController
    {
        /// <summary>
        /// 受信キュー
        /// </summary>
        public Queue<byte[]> ReceivedDataQueue { get; init; }

        /// <summary>
        /// 送信キュー
        /// </summary>
        public Queue<byte[]> SendDataQueue { get; init; }


        public QueuingController() : this(new SerialSettingBase()) { }
        public QueuingController(SerialSettingBase setting) : base(setting) { }

        /// <summary>
        /// 受信キューに受信バイト配列を格納します。
        /// </summary>
        /// <param name="receivedBytes"></param>
        protected override void Enqueue(byte[] receivedBytes)
        {
            lock (ReceivedDataQueue)
            {
                // Once the count exceeds ReadQueueLimit, the whole backlog is dropped before
                // adding: with limit 3 a fourth message is kept, and a fifth clears the four and
                // leaves one. A limit of 0 or less means no limit.
                if (SerialSetting.ReadQueueLimit > 0 && ReceivedDataQueue.Count > SerialSetting.ReadQueueLimit)
                {
                    ReceivedDataQueue.Clear();
                }
                ReceivedDataQueue.Enqueue(receivedBytes);
            }
        }

        /// <summary>
        /// 送信キューから送信データを取り出します。
        /// </summary>
        /// <returns>送信データ</returns>
        protected override byte[] Dequeue()
        {
            lock (SendDataQueue)
            {
                // The same overflow rule applies to unsent data, checked when the worker asks for
                // the next message.
                if (SerialSetting.WriteQueueLimit > 0 && SendDataQueue.Count > SerialSetting.WriteQueueLimit)
                {
                    SendDataQueue.Clear();
                }
                if (SendDataQueue.Count > 0)
                {
                    return SendDataQueue.Dequeue();
                }
                // null tells the worker there is nothing to send on this pass.
                return null;
            }
        }
    }
}
