/*
 * Reads the whole EEPROM over the UART as 512 blocks (0x000 to 0x1FF) and reports them with two
 * cycle frames taken first. Execute waits for the cycle frames, then for each block builds a
 * transfer setting that carries the block number, hands it to the shared preserver and receives
 * that block's bytes, appending them in block order. Stop may run while Execute is active; it
 * stops whichever receiver is currently set and raises CancelExecute. Each receiver field holds a
 * value only during its own phase and is nulled in a finally block.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Measurement;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace ServiceToolUart.Controller;

/// <summary>
/// EEPROMを収集するクラスです。
/// </summary>
public class EepromCollector : AbstractCollector
{
    /// <summary>
    /// Firstコマンド番号
    /// </summary>
    private const int FirstCommandNo = 0x00;

    /// <summary>
    /// Lastコマンド番号
    /// </summary>
    private const int LastCommandNo = 0x01;

    /// <summary>
    /// 最初のブロック番号
    /// </summary>
    private const int FirstBlockNo = 0x00;

    /// <summary>
    /// 最後のブロック番号
    /// </summary>
    private const int LastBlockNo = 0x1ff;

    /// <summary>
    /// 送信データ数
    /// </summary>
    private const int SendDataCount = 0x1f;

    /// <summary>
    /// 送信データアドレス
    /// </summary>
    private const int SendDataAddress = 0xe000;

    /// <summary>
    /// ブロック番号送信インデックス（上位）
    /// </summary>
    private const int BlockNoSendIndexUpper = 0x00;

    /// <summary>
    /// ブロック番号送信インデックス下位
    /// </summary>
    private const int BlockNoSendIndexLower = 0x01;

    /// <summary>
    /// EEPROM受信
    /// </summary>
    private EepromReceiver? _receiver;

    /// <summary>
    /// サイクリック受信
    /// </summary>
    private CycleReceiver? _cycleReceiver;

    /// <summary>
    /// コレクターを初期化します。
    /// </summary>
    /// <param name="uart"></param>
    /// <param name="scrutineer"></param>
    public EepromCollector(UartController uart, AbstractScrutineer scrutineer)
        : base(uart, scrutineer)
    {
    }

    /// <summary>
    /// コレクターを実行します。
    /// </summary>
    public override void Execute()
    {
        // A cancel ends as Cancel, a receive or collect timeout as Timeout and any other exception
        // as Error; nothing is rethrown.
        try
        {
            // キャンセルフラグ解除
            CancelExecute = false;

            // コントローラー待機
            OnProgressChange(1);
            OnProcessStateChange(ProcessState.Start);
            var cycles = WaitCycleFrames();

            // One preserver serves every block; ReceiveBlockData replaces its TransferSetting
            // before each receive.
            var preserver = new SendDataPreserver(SerialSetting.CommunicationFormat, _uart.SendDataQueue, _scrutineer.BufferPool);
            var bytes = new List<byte>();

            // Receiver
            _receiver = new EepromReceiver(_scrutineer.BufferPool, ReceiverTimeout);

            // タイムアウト計測
            var sw = new Stopwatch();
            // An unstarted stopwatch reports 0 elapsed ms, so with CanExecuteTimeout false the
            // timeout check below compares 0 with LimitExecuteTimeout.
            if (CanExecuteTimeout)
                sw.Start();
            try
            {
                // ブロックを取りこぼさないように受信できたブロック番号を把握し、ブロック単位で受信を行う。
                for (var i = FirstBlockNo; i <= LastBlockNo; i++)
                {
                    // 取消
                    if (CancelExecute)
                        throw new OperationCanceledException("Task Stop.");
                    if (sw.ElapsedMilliseconds > LimitExecuteTimeout)
                        throw new OperationCanceledException("Collect Timeout.");

                    OnBlockReceiving(i, LastBlockNo);
                    var blockData = ReceiveBlockData(i, preserver);
                    bytes.AddRange(blockData);
                    // Maps block i to percent via (i + 2) / 513: block 255 gives 257 / 513 * 100 =
                    // 50.1, reported as 50, and the last block (511) gives exactly 100.
                    OnProgressChange(Convert.ToInt32(((i + 2) / 513.0) * 100));
                }

                // Reached only after all 512 blocks have been appended in block order.
                OnRecoverCompleted(new EepromCollectData(cycles, new EepromData(bytes)));
            }
            finally
            {
                // Runs on success, cancel and error alike, so a later Stop does not reach a
                // finished receiver.
                _receiver?.Stop();
                _receiver = null;
            }
        }
        catch (Exception e) when (e is System.Threading.ThreadAbortException or OperationCanceledException)
        {
            // キャンセル（Stopによらない場合はタイムアウト）
            OnProcessStateChange(CancelExecute ? ProcessState.Cancel : ProcessState.Timeout);
        }
        catch (Exception e)
        {
            // 異常
            OnProcessStateChange(ProcessState.Error, e);
        }
    }

    /// <summary>
    /// The ?. calls skip receivers outside their phase; the flag makes the block loop throw at its
    /// next check and makes the catch report Cancel rather than Timeout.
    /// </summary>
    public override void Stop()
    {
        _receiver?.Stop();
        _cycleReceiver?.Stop();
        CancelExecute = true;
    }

    #region Function

    /// <summary>
    /// サイクルフレームを待機する。
    /// </summary>
    private ReadOnlyCollection<FrameBuffer> WaitCycleFrames()
    {
        try
        {
            _cycleReceiver = new CycleReceiver(_scrutineer.BufferPool, ReceiverTimeout);

            // ToList forces both receives (frame indexes 0 and 1) inside the try; a lazy Select
            // would run only after the finally had stopped and nulled the receiver.
            return Enumerable.Range(0, 2).Select((x) => _cycleReceiver.Receive(x)).ToList().AsReadOnly();
        }
        finally
        {
            _cycleReceiver?.Stop();
            _cycleReceiver = null;
        }
    }

    /// <summary>
    /// ブロックデータを受信します。
    /// </summary>
    /// <param name="blockNo"></param>
    /// <param name="preserver"></param>
    /// <returns></returns>
    private byte[] ReceiveBlockData(int blockNo, SendDataPreserver preserver)
    {
        // 送信データ設定
        var transfer = CreateTransferSetting(blockNo);
        // Must precede Receive so the preserver holds the setting for this block.
        preserver.TransferSetting = transfer;

        // ブロックデータ受信
        return _receiver!.Receive(transfer, preserver);
    }

    /// <summary>
    /// 送信データ設定を作成する。
    /// </summary>
    /// <param name="blockNo"></param>
    /// <returns></returns>
    private TransferSettingEntity CreateTransferSetting(int blockNo)
    {
        // Builds a 0x20-byte zeroed payload, with SendDataCount 0x1f and address 0xE000; only
        // bytes 0 and 1 are then filled.
        var transfer = new TransferSettingEntity(SendDataCount, SendDataAddress, Enumerable.Repeat<byte>(0x00, 0x20));
        // Splits the block number high byte first: block 0x1FF gives upper 0x01 and lower 0xFF.
        // With LastBlockNo at 0x1FF, upper never exceeds 1, so Convert.ToByte cannot overflow.
        var upper = blockNo / 0x100;
        var lower = blockNo % 0x100;
        transfer.Data[BlockNoSendIndexUpper] = Convert.ToByte(upper);
        transfer.Data[BlockNoSendIndexLower] = Convert.ToByte(lower);
        return transfer;
    }

    #endregion Function
}
