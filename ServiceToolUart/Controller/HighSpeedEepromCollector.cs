/*
 * Reads an EEPROM image block by block over the UART: two cycle frames are taken first, then 1024
 * read commands of 32 bytes each are sent in order, and the collected bytes are raised through the
 * recover-completed event. A reboot command follows once any data has arrived. Stop can end either
 * receive phase, because the active receiver is kept in a field, and it sets the cancel flag that
 * the block loop checks. All outcomes are reported as process-state changes rather than thrown to
 * the caller.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Measurement;
using System.Collections.ObjectModel;

namespace ServiceToolUart.Controller
{
    /// <summary>
    /// 高速EEPROM吸い出し処理クラス
    /// </summary>
    public class HighSpeedEepromCollector : AbstractCollector
    {
        /// <summary>
        /// 先頭部送信時指定値
        /// </summary>
        private const int FirstCommandNo = 0;
        /// <summary>
        /// 終端部送信時指定値
        /// </summary>
        private const int LastCommandNo = 1;
        /// <summary>
        /// 最終ブロックNo
        /// </summary>
        private const int LastCount = 1023;
        /// <summary>
        /// データ送信時のコマンドデータ長
        /// </summary>
        private const int SendDataCount = 2;
        /// <summary>
        /// リブート時のブロック吸い出し指令指定値
        /// </summary>
        private const int RebootDataCount = 0x01F;
        /// <summary>
        /// データ送信時のコマンドデータアドレス
        /// </summary>
        private const int SendDataAddress = 0x0C;
        /// <summary>
        /// 正常なブロック吸い出し完了時のリブートデータアドレス
        /// </summary>
        private const int RebootAddress = 0x7778;
        /// <summary>
        /// ブロックNo向け上位8Bit送信インデックス
        /// </summary>
        private const int BlockNoSendIndexUpper = 1;
        /// <summary>
        /// ブロックNo向け下位8Bit送信インデックス
        /// </summary>
        private const int BlockNoSendIndexLower = 0;
        /// <summary>
        /// ブロックNo付与データ長
        /// </summary>
        private const int BlockNoSendIndexSize = 2;
        /// <summary>
        /// データ長
        /// </summary>
        private const int DataLength = 32;
        /// <summary>
        /// 高速モードの受信待ちタイムアウト時間
        /// </summary>
        private const int HighSpeedReceiverTimeout = 10000;
        /// <summary>
        /// 高速モードの送受信処理クラス
        /// </summary>
        private HighSpeedEepromReceiver? _receiver;
        /// <summary>
        /// サイクル受信処理クラス
        /// </summary>
        private CycleReceiver? _cycleReceiver;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="uart"></param>
        /// <param name="scrutineer"></param>
        public HighSpeedEepromCollector(UartController uart, AbstractScrutineer scrutineer)
            : base(uart, scrutineer)
        {
        }

        /// <summary>
        /// 処理実行
        /// </summary>
        public override void Execute()
        {
            try
            {
                // The flag is reset so that a Stop from an earlier run does not cancel this one.
                CancelExecute = false;
                // 処理進捗を1%に更新
                OnProgressChange(1);
                // 処理結果を開始に更新
                OnProcessStateChange(ProcessState.Start);
                // サイクルデータ受信
                var cycleDatas = WaitCycleFrames();
                // 送信データ
                var sendDataPreserver = new SendDataPreserver(SerialSetting.CommunicationFormat, _uart.SendDataQueue, _scrutineer.BufferPool);
                // 吸い出しEEPROMデータ
                List<byte> eepromData = new();
                // 高速モード受信
                _receiver = new HighSpeedEepromReceiver(_scrutineer.BufferPool, HighSpeedReceiverTimeout);
                // The inner try makes sure the reboot and the receiver shutdown in finally still
                // run when a block fails or the run is cancelled.
                try
                {
                    // LastCount is inclusive, so the loop reads 1024 blocks, giving a 32768-byte
                    // image.
                    for (int count = 0; count <= LastCount; count++)
                    {
                        // キャンセル時例外送出
                        if (CancelExecute)
                        {
                            // The flag is only checked between blocks. This throw passes through
                            // the finally block and reaches the catch that reports Cancel, because
                            // CancelExecute is true at that point.
                            throw new OperationCanceledException("Task Stop.");
                        }

                        // ブロック受信開始
                        OnBlockReceiving(count, LastCount);

                        // 送受信処理
                        var frame = ReceiveData(count, sendDataPreserver);
                        eepromData.AddRange(frame);

                        // 進捗更新
                        var cnt = (Convert.ToDouble(count + 2) / 1025) * 100;
                        // For example, count 0 gives 2/1025*100 ≈ 0.195, which is reported as 0.
                        // Count 4 gives about 0.585, reported as 1. The last block, count 1023,
                        // gives exactly 100.
                        OnProgressChange(Convert.ToInt32(cnt));
                    }
                    // 回復完了イベント
                    OnRecoverCompleted(new EepromCollectData(cycleDatas, new EepromData(eepromData)));
                }
                finally
                {
                    // The reboot command is sent only when at least one block was read, so a
                    // failure on the very first block sends no reboot.
                    if (eepromData.Count > 0)
                    {
                        // リブート
                        SendRebootCommand(sendDataPreserver);
                    }
                    // The receiver is stopped and released on every path, so a later Stop call
                    // does not act on a receiver that has finished.
                    _receiver?.Stop();
                    _receiver = null;
                }
            }
            catch (Exception e) when (e is ThreadAbortException or OperationCanceledException)
            {
                // Cancellation is reported as Cancel, and a cycle frame timeout as Timeout, with no
                // exception attached.
                OnProcessStateChange(CancelExecute ? ProcessState.Cancel : ProcessState.Timeout);
            }
            catch (Exception e) when (e is TimeoutException)
            {
                // A TimeoutException is reported as Error with the exception attached, the same as
                // any other failure, not as Timeout.
                OnProcessStateChange(ProcessState.Error, e);
            }
            catch (Exception e)
            {
                OnProcessStateChange(ProcessState.Error, e);
            }
        }

        /// <summary>
        /// 処理停止
        /// </summary>
        public override void Stop()
        {
            _receiver?.Stop();
            _cycleReceiver?.Stop();
            // The stopped receivers make the pending receive end early, and the flag makes the
            // block loop throw OperationCanceledException at its next iteration.
            CancelExecute = true;
        }

        /// <summary>
        /// サイクルフレーム受信
        /// </summary>
        /// <returns></returns>
        private ReadOnlyCollection<FrameBuffer> WaitCycleFrames()
        {
            try
            {
                // The receiver is stored in the field so that Stop can interrupt the wait for
                // cycle frames.
                _cycleReceiver = new(_scrutineer.BufferPool, ReceiverTimeout);
                // ToList forces both receives, for frame indexes 0 and 1, to run inside the try. A
                // lazy sequence would run only after finally had already stopped the receiver and
                // set it to null.
                return
                    Enumerable.Range(0, 2)
                    .Select((x) =>
                    {
                        return _cycleReceiver.Receive(x);
                    }).ToList().AsReadOnly();
            }
            finally
            {
                _cycleReceiver?.Stop();
                _cycleReceiver = null;
            }
        }

        /// <summary>
        /// ブロック読出し処理
        /// </summary>
        /// <param name="count"></param>
        /// <param name="preserver"></param>
        private byte[] ReceiveData(int count, SendDataPreserver preserver)
        {
            var setting = CreateTransferSetting(count);
            preserver.TransferSetting = setting;
            // The setting is stored in the preserver before Receive, which is handed both the
            // setting and the preserver.
            return _receiver!.Receive(setting, preserver);
        }

        /// <summary>
        /// ブロックNoを組み込んだブロック読出し指令を作成
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private TransferSettingEntity CreateTransferSetting(int count)
        {
            // The three data bytes are the low byte of the start offset, its high byte, and then
            // RebootDataCount.
            var setting = new TransferSettingEntity(SendDataCount, SendDataAddress, Enumerable.Repeat((byte)0x00, 3));
            // The offset is the block number times 32. For example, block 10 gives 320, split into
            // upper 1 and lower 64, and block 1023 gives 32736, split into upper 127 and lower
            // 224.
            var upper = (count * DataLength) / 256;
            var lower = (count * DataLength) % 256;

            setting.Data[BlockNoSendIndexLower] = Convert.ToByte(lower);
            setting.Data[BlockNoSendIndexUpper] = Convert.ToByte(upper);
            setting.Data[BlockNoSendIndexSize] = Convert.ToByte(RebootDataCount);

            return setting;
        }

        /// <summary>
        /// 送信データ指定のリブート指令を送信
        /// </summary>
        /// <param name="preserver"></param>
        private void SendRebootCommand(SendDataPreserver preserver)
        {
            // Unlike a block command, this setting uses RebootDataCount as its count,
            // RebootAddress as its address, and 32 zero bytes as its data.
            var setting = new TransferSettingEntity(RebootDataCount, RebootAddress, Enumerable.Repeat((byte)0x00, DataLength));
            preserver.TransferSetting = setting;
            // The reboot is only preserved through the send queue. The method does not wait for
            // any reply.
            preserver.Preserve();
        }
    }
}
