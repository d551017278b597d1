using System.Collections.ObjectModel;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Controller;

/// <summary>
/// 収集したサイクルフレームとEEPROMデータです。
/// </summary>
public class EepromCollectData
{
    /// <summary>
    /// 収集データを初期化します。
    /// </summary>
    /// <param name="cycles">サイクルフレーム</param>
    /// <param name="data">EEPROMデータ</param>
    public EepromCollectData(ReadOnlyCollection<FrameBuffer> cycles, EepromData data)
    {
        Cycles = cycles;
        Data = data;
    }

    /// <summary>
    /// サイクルフレーム
    /// </summary>
    public ReadOnlyCollection<FrameBuffer> Cycles { get; }

    /// <summary>
    /// EEPROMデータ
    /// </summary>
    public EepromData Data { get; }
}
