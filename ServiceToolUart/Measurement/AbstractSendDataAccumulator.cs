namespace ServiceToolUart.Measurement;

/// <summary>
/// 送信データの不足分を補うための抽象基底クラスを定義します。
/// </summary>
public abstract class AbstractSendDataAccumulator : ISendDataAccumulator
{
    /// <summary>
    /// 送信キュー
    /// </summary>
    public Queue<byte[]> Queue { get; set; }

    /// <summary>
    /// サブクラスでオーバーライドして、サブクラスごとに固有の処理を行う。
    /// </summary>
    /// <param name="buffer">準備する送信データ</param>
    public abstract void Accumulate(byte[] buffer);
}
