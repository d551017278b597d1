/*
 * Waits for the device's answer to an EEPROM block read request by polling a shared BufferPool.
 * Receive takes the requested block number from the first two bytes of the request. WaitFor sends
 * the request through SendDataPreserver, then polls every 500 ms until a page frame carrying that
 * block number arrives, resending after repeated unrelated replies. The matched frame's payload is
 * returned, and Stop sets a flag that the loop checks, ending the wait with
 * OperationCanceledException.
 */
using System.Diagnostics;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.File;

namespace ServiceToolUart.Measurement;

public class EepromReceiver
{
    private const int EepromPageNo = 146;
    private const int BlockNoSendIndexUpper = 0;
    private const int BlockNoSendIndexLowwer = 1;

    /// <summary>
    /// The received block number sits big-endian at indexes 66 and 67 (2 + 64 + 1 and one less),
    /// right after the 64-byte payload.
    /// </summary>
    private const int BlockNoReceivedIndexLower = EepromReceiver.BlockBeginIndex + EepromReceiver.BlockCount + 1;
    private const int BlockNoReceivedIndexUpper = EepromReceiver.BlockNoReceivedIndexLower - 1;

    private const int BlockBeginIndex = 2;
    private const int BlockCount = 64;

    private const int WaitInterval = 500;

    private const int ResendingLimit = 3;

    private BufferPool ReceiveBufferPool { get; }

    /// <summary>
    /// Time of the last accepted frame; a pool frame with exactly this time has already been
    /// returned and is skipped.
    /// </summary>
    private DateTime LastReceivedTime { get; set; }

    private int LimitTimeout { get; }

    private bool CancelExecute { get; set; }

    public EepromReceiver(BufferPool bufferPool, int timeoutLimit)
    {
        ReceiveBufferPool = bufferPool;

        LastReceivedTime = DateTime.Now;

        LimitTimeout = timeoutLimit;
    }

    public byte[] Receive(TransferSettingEntity sendData, SendDataPreserver preserver)
    {
        // The block number is big-endian: Data {0x01, 0x02} gives 1 * 256 + 2 = 258, and Range
        // gets begin index 2 and count 64.
        return WaitFor(sendData.Data[0] * 256 + sendData.Data[1], preserver).Value.Range(
            EepromReceiver.BlockBeginIndex,
            EepromReceiver.BlockCount);
    }

    protected FrameBuffer WaitFor(int requestBlockNo, SendDataPreserver preserver)
    {
        var resendCount = 0;
        var beforeFrame = FrameBuffer.Empty;

        this.CancelExecute = false;

        preserver.Preserve();

        var sw = new Stopwatch();
        // With LimitTimeout at zero the stopwatch never starts, its elapsed time stays 0, and the
        // timeout check never fires.
        if (this.LimitTimeout > 0)
        {
            sw.Start();
        }

        while (true)
        {
            if (this.CancelExecute) throw new OperationCanceledException("Task Stop.");
            // A timeout is reported with the same exception type as Stop, differing only in its
            // message.
            if (sw.ElapsedMilliseconds > this.LimitTimeout) throw new OperationCanceledException("Receive Timeout.");

            Task.Delay(EepromReceiver.WaitInterval).Wait();
            if (this.ReceiveBufferPool.UsingReady)
            {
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

                // Counts distinct frames with LowerCommand 0 seen while waiting; once three are
                // counted, the next non-matching frame triggers a resend of the request and
                // restarts the count.
                if (resendCount == EepromReceiver.ResendingLimit)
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
    }

    public void Stop()
    {
        this.CancelExecute = true;
    }

    private bool IsTargetFrame(FrameBuffer frame, int requsetBlockNo)
    {
        // Only page 146 frames qualify, and the length test keeps indexes 66 and 67 in range: with
        // Value[66] = 1 and Value[67] = 2 the frame matches request 258.
        if (frame.LowerCommand == EepromReceiver.EepromPageNo)
        {
            if (frame.Value.Length > EepromReceiver.BlockNoReceivedIndexLower)
            {
                return frame.Value[EepromReceiver.BlockNoReceivedIndexUpper] * 256
                + frame.Value[EepromReceiver.BlockNoReceivedIndexLower] == requsetBlockNo;
            }
        }

        return false;
    }
}
