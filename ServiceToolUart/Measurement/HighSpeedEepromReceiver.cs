/*
 * Follows the same request-and-poll flow as EepromReceiver, but for a faster layout. Polling runs
 * every 300 ms, the block number is read from indexes 78 and 79 of a reply, and 32 bytes are
 * returned starting at index 80. Receive derives the block number from the request, WaitFor sends
 * it through SendDataPreserver and loops until a matching frame arrives, and Stop cancels the
 * loop.
 */
using System.Diagnostics;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.File;

namespace ServiceToolUart.Measurement;

public class HighSpeedEepromReceiver
{
    private const int BlockNoSendIndexUpper = 1;
    private const int BlockNoSendIndexLowwer = 0;

    /// <summary>
    /// The block number bytes sit immediately before the data: the upper byte at 78 and the lower
    /// at 79.
    /// </summary>
    private const int BlockNoReceivedIndexUpper = HighSpeedEepromReceiver.FirstDataIndex - 2;
    private const int BlockNoReceivedIndexLower = HighSpeedEepromReceiver.FirstDataIndex - 1;

    private const int FirstDataIndex = 80;
    private const int BlockCount = 32;

    private const int WaitInterval = 300;

    private const int ResendingLimit = 3;

    private BufferPool ReceiveBufferPool { get; }

    private DateTime LastReceivedTime { get; set; }

    private int LimitTimeout { get; }

    private bool CancelExecute { get; set; }

    public HighSpeedEepromReceiver(BufferPool bufferPool, int timeoutLimit)
    {
        ReceiveBufferPool = bufferPool;

        LastReceivedTime = DateTime.Now;

        LimitTimeout = timeoutLimit;
    }

    public byte[] Receive(TransferSettingEntity sendData, SendDataPreserver preserver)
    {
        // Request Data {0x00, 0x05} asks for block 5; for the matching frame, Range gets start
        // index 80 and count 32.
        return WaitFor(sendData.Data[0] * 256 + sendData.Data[1], preserver).Value.Range(
            HighSpeedEepromReceiver.FirstDataIndex,
            HighSpeedEepromReceiver.BlockCount);
    }

    protected FrameBuffer WaitFor(int requestBlockNo, SendDataPreserver preserver)
    {
        var resendCount = 0;
        var beforeFrame = FrameBuffer.Empty;

        this.CancelExecute = false;

        preserver.Preserve();

        var sw = new Stopwatch();

        if (this.LimitTimeout > 0)
        {
            sw.Start();
        }

        while (true)
        {
            if (this.CancelExecute) throw new OperationCanceledException("Task Stop.");
            // Here a timeout throws TimeoutException while Stop throws OperationCanceledException,
            // so callers can tell them apart by type.
            if (sw.ElapsedMilliseconds > this.LimitTimeout) throw new TimeoutException("Receive Timeout.");

            Task.Delay(HighSpeedEepromReceiver.WaitInterval).Wait();
            if (!this.ReceiveBufferPool.UsingReady) continue;

            var frame = this.ReceiveBufferPool.MostRecently;
            if (this.LastReceivedTime.Equals(frame.Time))
            {
                continue;
            }

            if (this.IsTargetFrame(frame, requestBlockNo))
            {
                this.LastReceivedTime = frame.Time;
                return frame;
            }

            // A resend happens on the next unmatched frame once three LowerCommand 0 frames are
            // counted; a frame is compared with beforeFrame using != before it is counted.
            if (resendCount == HighSpeedEepromReceiver.ResendingLimit)
            {
                preserver.Preserve();
                resendCount = 0;
            }
            else if ((beforeFrame != frame) && (frame.LowerCommand == 0))
            {
                resendCount++;
            }

            beforeFrame = frame;
        }
    }

    public void Stop()
    {
        this.CancelExecute = true;
    }

    private bool IsTargetFrame(FrameBuffer frame, int requsetBlockNo)
    {
        // There is no command check here: any frame at least 80 bytes long whose bytes 78 and 79
        // equal the request number, for example 0x00 and 0x05 for block 5, is taken.
        if (frame.Value.Length > HighSpeedEepromReceiver.BlockNoReceivedIndexLower)
        {
            return frame.Value[HighSpeedEepromReceiver.BlockNoReceivedIndexUpper] * 256
                 + frame.Value[HighSpeedEepromReceiver.BlockNoReceivedIndexLower] == requsetBlockNo;
        }
        return false;
    }
}
