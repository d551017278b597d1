/*
 * Maps a communication format to a new recording controller instance, one per call.
 */
using System;

namespace ServiceToolUart.Entity;

/// <summary>
/// 記録制御を生成するファクトリクラスを表します。
/// </summary>
public class RecordControllerFactory
{
    /// <summary>
    /// 通信方式に対応した記録制御を生成します。
    /// </summary>
    /// <param name="format">通信方式。</param>
    /// <returns>記録制御を表す <see cref="Controller.RecordController"/>オブジェクト。</returns>
    /// <exception cref="ArgumentException"><paramref name="format"/> に対応していません。</exception>
    public static Controller.RecordController Create(CommunicationFormat format)
    {
        // Serial and Parallel are the only formats handled; any other value, including an
        // undefined enum value, throws ArgumentException naming the format parameter.
        return format switch
        {
            CommunicationFormat.Serial => new Controller.SerialRecordController(),
            CommunicationFormat.Parallel => new Controller.ParallelRecordController(),
            _ => throw new ArgumentException($"対応しない通信フォーマット {format} が指定されました。", nameof(format))
        };
    }
}
