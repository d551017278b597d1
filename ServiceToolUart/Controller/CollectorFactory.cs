/*
 * Maps a collection mode to a concrete collector and gives every collector the same 10-second
 * receive timeout. HighSpeed and Error share the high-speed EEPROM collector, while Product,
 * Headless and Signal all use ProductCollector. Signal reports a stop as Completed and a timeout
 * as Unsupported instead of the Cancel and Timeout defaults. The one-argument overload builds a
 * collector with no communication objects, only for stopping it or reading its state.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Measurement;

namespace ServiceToolUart.Controller;

/// <summary>
/// 収集モードに応じたコレクターを生成します。
/// </summary>
public static class CollectorFactory
{
    /// <summary>
    /// 受信待ちのタイムアウト時間（ミリ秒）。高速モードのブロック受信待ちと同じ10秒です。
    /// </summary>
    private const int ReceiverTimeout = 10000;

    /// <summary>
    /// 開始しないコレクターを生成します。開始されないため、停止や状態の参照だけができます。
    /// </summary>
    /// <param name="mode">収集モード</param>
    /// <returns>コレクター</returns>
    public static AbstractCollector Create(CollectMode mode)
    {
        // Null uart and scrutineer are forced through with the null-forgiving operator, and a
        // default equipment entity supplies the protocol flag, so this collector is not meant to
        // be started.
        return Create(mode, null!, null!, new ConnectableEquipmentEntity());
    }

    /// <summary>
    /// コレクターを生成します。
    /// </summary>
    /// <param name="mode">収集モード</param>
    /// <param name="uart">通信コントローラー</param>
    /// <param name="scrutineer">受信監視</param>
    /// <param name="equipment">接続機器</param>
    /// <returns>コレクター</returns>
    /// <remarks>
    /// Eeprom：標準モードのEEPROM。HighSpeed、Error：高速モードのEEPROM（受信タイムアウトはTimeoutExceptionでErrorになります）。
    /// Product、Headless：プロダクト情報（停止はCancel、タイムアウトはTimeout）。
    /// Signal：自動のプロダクト情報収集（停止はCompleted、タイムアウトは未対応としてUnsupported）。
    /// </remarks>
    public static AbstractCollector Create(CollectMode mode, UartController uart, AbstractScrutineer scrutineer, ConnectableEquipmentEntity equipment)
    {
        // Any mode not listed here throws ArgumentOutOfRangeException, so a new CollectMode value
        // needs its own case.
        AbstractCollector collector = mode switch
        {
            CollectMode.Eeprom => new EepromCollector(uart, scrutineer),
            CollectMode.HighSpeed or CollectMode.Error => new HighSpeedEepromCollector(uart, scrutineer),
            CollectMode.Product or CollectMode.Headless => new ProductCollector(uart, scrutineer, equipment.NewTCCLINK),
            CollectMode.Signal => new ProductCollector(uart, scrutineer, equipment.NewTCCLINK)
            {
                CancelState = ProcessState.Completed,
                TimeoutState = ProcessState.Unsupported,
            },
            _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null),
        };
        // This is set after construction for every mode, replacing the property's default of 0,
        // which means unlimited waiting.
        collector.ReceiverTimeout = ReceiverTimeout;
        return collector;
    }
}
