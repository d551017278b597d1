/*
 * Waits for product data frames by polling a BufferPool every 500 ms. The expected command is 0xa0
 * for new-style links and 0x60 otherwise. Until a frame is collected in an initial pass, frames
 * with other commands count toward a resend through SendDataPreserver. When the newest frame has
 * the expected command, the pool's run of same-command frames is wrapped as ProductFrameBuffer,
 * one is chosen through CollectStatus, and its address is recorded there; Stop ends the wait with
 * OperationCanceledException.
 */
using System.Diagnostics;
using ServiceToolUart.Entity;
using ServiceToolUart.File;

namespace ServiceToolUart.Measurement;

public class ProductReceiver
{
    private const int WaitInterval = 500;
    private const int FrameCommand = 0x60;
    private const int NewFrameCommand = 0xa0;
    private const int ResendingLimit = 6;

    private DateTime _lastReceivedTime;

    private BufferPool ReceiveBufferPool { get; }

    private bool IsNewTCCLINK { get; }

    private int LimitTimeout { get; }

    private int CurrentFrameCommand
    {
        get
        {
            return this.IsNewTCCLINK ? ProductReceiver.NewFrameCommand : ProductReceiver.FrameCommand;
        }
    }

    private bool CancelExecute { get; set; }

    /// <summary>
    /// Latched true after the first initial pass that finds a frame; after that, this receiver
    /// never resends.
    /// </summary>
    private bool HasReceived { get; set; }

    public ProductReceiver(BufferPool bufferPool, bool isNewTccLink, int timeoutLimit)
    {
        ReceiveBufferPool = bufferPool;

        this._lastReceivedTime = DateTime.Now;

        this.IsNewTCCLINK = isNewTccLink;

        LimitTimeout = timeoutLimit;

        this.HasReceived = false;
    }

    public ProductFrameBuffer Receive(CollectStatus status, SendDataPreserver preserver)
    {
        var resendCount = 0;

        this.CancelExecute = false;

        // The request is sent only for an initial collection; later calls just wait for further
        // frames.
        if (status.IsInitial)
        {
            preserver.Preserve();
        }

        var sw = new Stopwatch();
        if (this.LimitTimeout > 0)
        {
            sw.Start();
        }

        ProductFrameBuffer frame;
        while (true)
        {
            if (this.CancelExecute) throw new OperationCanceledException("Task Stop.");
            if (sw.ElapsedMilliseconds > LimitTimeout) throw new OperationCanceledException("Receive Timeout.");

            Task.Delay(ProductReceiver.WaitInterval).Wait();

            if (!this.ReceiveBufferPool.UsingReady) continue;

            var recentlyFrame = this.ReceiveBufferPool.MostRecently;
            if (this._lastReceivedTime.Equals(recentlyFrame.Time)) continue;
            if (recentlyFrame.LowerCommand != this.CurrentFrameCommand)
            {
                // Increments on every poll, even when the same frame is seen again; before
                // anything has been received, the seventh unmatched poll triggers a resend and
                // resets the count.
                resendCount++;
                if (!this.HasReceived)
                {
                    if (resendCount > ProductReceiver.ResendingLimit)
                    {
                        preserver.Preserve();
                        resendCount = 0;
                    }
                }

                continue;
            }

            // Passes the current command and 32 to the pool to get its run of consecutive
            // same-command frames.
            var frames = this.ReceiveBufferPool.GetContinueSameCommandFrames(this.CurrentFrameCommand,
                32);

            frame = frames
                .Select(f => new ProductFrameBuffer(f, this.IsNewTCCLINK))
                .FirstOrDefault(f =>
                {
                    if (status.IsInitial)
                    {
                        return f.IsCenterFrame;
                    }
                    else
                    {
                        return status.IsCollectable(f);
                    }
                });

            if (status.IsInitial)
            {
                this.HasReceived = this.HasReceived ? this.HasReceived : frame.HasValue;
            }

            if (frame.HasValue) break;
        }

        // Records the chosen frame's address in the status, and stores the frame's time so the
        // same pool frame is not returned again.
        status.MarkAddress(frame);

        this._lastReceivedTime = frame.Time;

        return frame;
    }

    public void Stop()
    {
        this.CancelExecute = true;
    }
}
