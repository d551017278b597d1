/*
 * Polls a shared buffer pool every 500 ms until its most recent frame is both newer than the frame
 * last returned and carries the requested command number. The pool is filled elsewhere, and this
 * class only reads it. LastReceivedTime persists across Receive calls, so the same frame is never
 * returned twice, and the first call ignores a frame stamped at construction time. Stop cancels a
 * Receive that is running, at its next poll.
 */
using System.Diagnostics;
using ServiceToolUart.File;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Measurement;

/// <summary>
/// フレーム受信、モニタを実装された具象クラスで使用します。
/// </summary>
public class CycleReceiver
{
    /// <summary>
    /// 受信確認の間隔（ミリ秒）
    /// </summary>
    private const int WaitInterval = 500;
    private BufferPool ReceiveBufferPool { get; }
    private DateTime LastReceivedTime { get; set; }
    private int LimitTimeout { get; }
    private bool CancelExecute { get; set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="bufferPool">バッファプール</param>
    /// <param name="timeoutLimit">受信待機のタイムアウト</param>
    public CycleReceiver(BufferPool bufferPool, int timeoutLimit)
    {
        ReceiveBufferPool = bufferPool;
        LastReceivedTime = DateTime.Now;
        LimitTimeout = timeoutLimit;
    }

    /// <summary>
    /// 指定されたコマンド番号に合致するバッファの取得を試みます。
    /// 所定の時間で取得できなかった場合には例外をスローします。
    /// </summary>
    /// <param name="commandNo">コマンド番号。</param>
    /// <returns>受信したバッファ。</returns>
    public FrameBuffer Receive(int commandNo)
    {
        // The cancel flag is reset here, so a Stop issued before Receive starts has no effect.
        CancelExecute = false;
        var stopwatch = new Stopwatch();
        // With a limit of 0, the stopwatch never runs and elapsed time stays at 0, so Receive
        // waits indefinitely. A negative limit throws on the first pass.
        if (LimitTimeout > 0)
            stopwatch.Start();
        while (true)
        {
            if (CancelExecute)
                throw new OperationCanceledException("Task Stop.");

            if (stopwatch.ElapsedMilliseconds > LimitTimeout)
                throw new OperationCanceledException("Receive Timeout.");

            // Cancellation and timeout are checked only between waits, so each can take up to
            // about 500 ms to be noticed.
            Task.Delay(WaitInterval).Wait();
            if (!ReceiveBufferPool.UsingReady) continue;
            var receivedBuffer = ReceiveBufferPool.MostRecently;
            // Skips a frame already returned (same Time) and any frame for another command, then
            // polls again.
            if (LastReceivedTime.Equals(receivedBuffer.Time) || receivedBuffer.LowerCommand != commandNo)
                continue;

            LastReceivedTime = receivedBuffer.Time;
            return receivedBuffer;
        }
    }

    /// <summary>
    /// バッファリングスレッドを停止します。
    /// </summary>
    public void Stop()
    {
        CancelExecute = true;
    }
}
