namespace ServiceToolUart.Controller;

/// <summary>
/// 回復完了イベントのデータです。
/// </summary>
public class RecoverCompletedEventArgs : EventArgs
{
    /// <summary>
    /// イベントデータを初期化します。
    /// </summary>
    /// <param name="collectData">収集データ</param>
    public RecoverCompletedEventArgs(EepromCollectData collectData)
    {
        CollectData = collectData;
    }

    /// <summary>
    /// 収集データ
    /// </summary>
    public EepromCollectData CollectData { get; }
}
