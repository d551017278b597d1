/*
 * Queues the product end command, {0x60, 0x00} or {0xa0, 0x00} depending on the equipment's
 * protocol flag, every 500 ms until Stop sets the cancel flag. Nothing is received; the scrutineer
 * only supplies the buffer pool for the preserver. A thread interrupt ends the loop without a
 * state change, and any other exception is reported as Error.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Measurement;

namespace ServiceToolUart.Controller;

/// <summary>
/// プロダクト情報の終了コマンドを停止されるまで送信し続けるクラスです。
/// </summary>
/// <remarks>
/// プロダクトコマンドはアドレス0x7777への2バイト(プロダクトフレームのコマンド番号, 開始1／終了0)です。
/// </remarks>
public class ProductFinalyCommandSender : AbstractCollector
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
    /// 終了指令
    /// </summary>
    private const byte FinalyData = 0x00;

    /// <summary>
    /// 送信間隔(ミリ秒)
    /// </summary>
    private const int SendInterval = 500;

    /// <summary>
    /// 接続機器
    /// </summary>
    private readonly ConnectableEquipmentEntity _equipment;

    /// <summary>
    /// 送信クラスを初期化します。
    /// </summary>
    /// <param name="uart">通信コントローラー</param>
    /// <param name="scrutineer">受信監視</param>
    /// <param name="equipment">接続機器</param>
    public ProductFinalyCommandSender(UartController uart, AbstractScrutineer scrutineer, ConnectableEquipmentEntity equipment)
        : base(uart, scrutineer)
    {
        // The entity itself is kept, so NewTCCLINK is read when Execute builds the command, not at
        // construction.
        _equipment = equipment;
    }

    /// <summary>
    /// 停止されるまで終了コマンドを送信します。
    /// </summary>
    public override void Execute()
    {
        try
        {
            // The flag is reset, so a sender stopped earlier can be run again.
            CancelExecute = false;
            var preserver = new SendDataPreserver(SerialSetting.CommunicationFormat, _uart.SendDataQueue, _scrutineer.BufferPool)
            {
                TransferSetting = new TransferSettingEntity(SendDataCount, SendDataAddress, new List<byte> { _equipment.NewTCCLINK ? NewFrameCommand : FrameCommand, FinalyData }),
            };
            // The flag is checked only between sends, so Stop takes effect after at most one
            // interval, about 500 ms, unless the wait is interrupted.
            while (!CancelExecute)
            {
                // Each pass queues the same command again; no reply is awaited.
                preserver.Preserve();
                // This blocks the calling thread; an interrupt during the wait raises
                // ThreadInterruptedException, which the first catch swallows.
                Task.Delay(SendInterval).Wait();
            }
        }
        catch (ThreadInterruptedException)
        {
            // 停止（処理なし）
        }
        catch (Exception e)
        {
            // Failures such as an error while queuing are reported as Error, which also ends the
            // sending.
            OnProcessStateChange(ProcessState.Error, e);
        }
    }

    /// <summary>
    /// 送信を停止します。
    /// </summary>
    public override void Stop()
    {
        // The flag is set before base.Stop, so the loop ends at its next check whatever the base
        // class does.
        CancelExecute = true;
        base.Stop();
    }
}
