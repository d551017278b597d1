/*
 * Runs one product-information collection. It builds the start command, then pulls frames from a
 * ProductReceiver until the shared CollectStatus reports completion, placing each frame's bytes at
 * its offset in a growing buffer. The finished buffer is raised as ProductCollectData through
 * OnRecoverCompleted. Stop sets the cancel flag before stopping the receiver, so the catch filters
 * report CancelState rather than TimeoutState. The init properties let the Signal mode map those
 * two states differently.
 */
using System.Diagnostics;
using ServiceToolUart.Entity;
using ServiceToolUart.Measurement;

namespace ServiceToolUart.Controller;

/// <summary>
/// プロダクト情報を収集するクラスです。
/// </summary>
/// <remarks>
/// プロダクトコマンド（アドレス0x7777への2バイト：プロダクトフレームのコマンド番号, 開始1）を送信し、
/// センターフレームから次のセンターフレームまでの全ユニットのフレームを受信します。
/// </remarks>
public class ProductCollector : AbstractCollector
{
    /// <summary>
    /// 送信データ数(2バイト)
    /// </summary>
    private const int SendDataCount = 0x01;

    /// <summary>
    /// プロダクトコマンドのアドレス
    /// </summary>
    private const int SendDataAddress = 0x7777;

    /// <summary>
    /// プロダクトフレームのコマンド番号
    /// </summary>
    private const byte FrameCommand = 0x60;

    /// <summary>
    /// プロダクトフレームのコマンド番号(新プロトコル)
    /// </summary>
    private const byte NewFrameCommand = 0xa0;

    /// <summary>
    /// 開始指令
    /// </summary>
    private const byte StartData = 0x01;

    /// <summary>
    /// 新プロトコルの場合はtrue
    /// </summary>
    private readonly bool _isNewTccLink;

    /// <summary>
    /// プロダクト受信
    /// </summary>
    private ProductReceiver? _receiver;

    /// <summary>
    /// コレクターを初期化します。
    /// </summary>
    /// <param name="uart">通信コントローラー</param>
    /// <param name="scrutineer">受信監視</param>
    /// <param name="isNewTccLink">新プロトコルの場合はtrue</param>
    public ProductCollector(UartController uart, AbstractScrutineer scrutineer, bool isNewTccLink)
        : base(uart, scrutineer)
    {
        // Chooses the command byte: 0xa0 for the new protocol, 0x60 otherwise.
        _isNewTccLink = isNewTccLink;
    }

    /// <summary>
    /// 停止された場合に通知する状態
    /// </summary>
    public ProcessState CancelState { get; init; } = ProcessState.Cancel;

    /// <summary>
    /// 受信または実行全体がタイムアウトした場合に通知する状態
    /// </summary>
    public ProcessState TimeoutState { get; init; } = ProcessState.Timeout;

    /// <summary>
    /// コレクターを実行します。
    /// </summary>
    public override void Execute()
    {
        try
        {
            // The flag is reset at the start, so a collector stopped earlier can run again.
            CancelExecute = false;
            OnProgressChange(1);
            OnProcessStateChange(ProcessState.Start);

            // The preserver is not sent here; it is passed to every Receive call. The command it
            // carries is {0x60, 0x01}, or {0xa0, 0x01} for the new protocol.
            var preserver = new SendDataPreserver(SerialSetting.CommunicationFormat, _uart.SendDataQueue, _scrutineer.BufferPool)
            {
                TransferSetting = new TransferSettingEntity(SendDataCount, SendDataAddress, new byte[] { _isNewTccLink ? NewFrameCommand : FrameCommand, StartData }),
            };
            var status = new CollectStatus();
            var data = Array.Empty<byte>();
            // A new receiver is made for each run and kept in the field, so Stop, called from
            // elsewhere, can reach it while Receive is waiting.
            _receiver = new ProductReceiver(_scrutineer.BufferPool, _isNewTccLink, ReceiverTimeout);

            // The stopwatch runs only when CanExecuteTimeout is true; otherwise
            // ElapsedMilliseconds stays 0 and the 60-second overall limit never trips.
            var sw = new Stopwatch();
            if (CanExecuteTimeout)
                sw.Start();
            try
            {
                // センターフレームを2回受信するまで、ユニットごとのフレームをその位置に並べる。
                while (!status.IsCompleted)
                {
                    if (CancelExecute)
                        throw new OperationCanceledException("Task Stop.");
                    if (sw.ElapsedMilliseconds > LimitExecuteTimeout)
                        throw new TimeoutException("Collect Timeout.");

                    var frame = _receiver.Receive(status, preserver);
                    // The buffer grows only to the furthest end reached. For example, a frame at
                    // offset 40 with 16 bytes resizes it to 56, and a later frame at offset 0
                    // leaves it at 56; Array.Resize keeps existing bytes and zero-fills any gap.
                    if (data.Length < frame.Offset + frame.Value.Length)
                        Array.Resize(ref data, frame.Offset + frame.Value.Length);
                    // A frame received again for the same offset overwrites the earlier bytes.
                    frame.Value.CopyTo(data.AsSpan(frame.Offset));
                    OnProgressChange(status.GetProgressValue());
                }

                // This is reached only when the status completes; a stop, a timeout or an error
                // skips it, so IsCompleted stays false and CopyProductFile copies nothing.
                OnRecoverCompleted(new ProductCollectData(new EepromData(data)));
            }
            finally
            {
                // This runs on every exit path, and clearing the field keeps a later Stop from
                // touching a finished receiver.
                _receiver?.Stop();
                _receiver = null;
            }
        }
        catch (Exception) when (CancelExecute)
        {
            // The filter checks CancelExecute before the exception type, so after Stop any
            // exception, including a timeout, is reported as CancelState.
            OnProcessStateChange(CancelState);
        }
        catch (Exception e) when (e is OperationCanceledException or TimeoutException)
        {
            // 受信タイムアウト（"Receive Timeout."）または実行全体のタイムアウト
            OnProcessStateChange(TimeoutState);
        }
        catch (Exception e)
        {
            // Any other failure, such as a receive error, is reported as Error together with the
            // exception.
            OnProcessStateChange(ProcessState.Error, e);
        }
    }

    /// <summary>
    /// 受信中の待機も停止します。取消要求を先に設定するため、停止による終了はタイムアウトと区別されます。
    /// </summary>
    public override void Stop()
    {
        CancelExecute = true;
        // The flag is set before the receiver is stopped, so the exception from the interrupted
        // Receive already finds CancelExecute true.
        _receiver?.Stop();
    }
}
