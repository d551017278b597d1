/*
 * Keeps received frames in arrival order in the Frame list and answers queries over them; the
 * members that lock do so on that list itself. A frame whose LowerCommand is 0 marks the start of
 * a cycle. GetOneCycleFrames cuts out the latest complete cycle, while CompactFrames merges each
 * cycle's frames into one FrameBuffer, placing each frame's bytes at LowerCommand × 128.
 * Compaction replaces the list contents with those merged frames in place, and the time helpers
 * measure each frame against the first one.
 */
using ServiceToolUart.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServiceToolUart.File;

/// <summary>
/// 受信データバッファ管理
/// </summary>
public sealed class BufferPool
{
    /// <summary>
    /// 受信データ
    /// </summary>
    /// <value>
    /// 受信データリスト
    /// </value>
    public System.Collections.Generic.List<FrameBuffer> Frame
    {
        // Get-only, so one list instance lives as long as the pool; the lock statements below
        // depend on that.
        get;
    }

    #region MostOld プロパティ

    /// <summary>
    /// 最も古いデータ（FrameBuffer）
    /// </summary>
    /// <value>
    /// 最も古いデータ（FrameBuffer）
    /// </value>
    /// <remarks>
    /// 取得方法：
    /// 
    /// フレームデータリストの先頭から取得する。
    /// </remarks>
    public FrameBuffer MostOld
    {
        get
        {
            lock (this.Frame)
            {
                if (this.Frame.Count > 0)
                {
                    // _oldest only caches the value last returned; each read of MostOld refreshes
                    // it under the lock.
                    this._oldest = this.Frame[0];
                }
                else
                {
                    this._oldest = FrameBuffer.Empty;
                }

                return this._oldest;
            }            
        }
    }
    #endregion

    #region MostRecently プロパティ

    /// <summary>
    /// 直近のデータ（FrameBuffer）
    /// </summary>
    /// <value>
    /// 直近のデータ（FrameBuffer）
    /// </value>
    /// <remarks>
    /// 取得方法：
    /// 
    /// フレームデータリストの末尾から取得する。
    /// </remarks>
    public FrameBuffer MostRecently
    {
        get
        {
            lock (this.Frame)
            {
                if (this.Frame.Count > 0)
                {
                    this._recentry = this.Frame[this.Frame.Count - 1];
                }
                else
                {
                    this._recentry = FrameBuffer.Empty;
                }

                return this._recentry;
            }            
        }
    }

    #endregion

    #region UsingReady プロパティ

    /// <summary>
    /// 直近のデータは取得できていますか？
    /// </summary>
    /// <value>取得できている(true), まだ一個も取得できていない(false)</value>
    /// <remarks>
    /// 詳細：
    /// 
    /// 直近のデータが取得できているかどうか
    /// </remarks>
    public bool UsingReady
    {
        get
        {
            // Takes the lock through MostRecently and tests the newest frame, or FrameBuffer.Empty
            // when the list is empty.
            return this.MostRecently.HasValue;
        }
    }

    #endregion

    /// <summary>
    /// 最も古いデータ
    /// </summary>
    private FrameBuffer _oldest = FrameBuffer.Empty;
    /// <summary>
    /// 直近のデータ
    /// </summary>
    private FrameBuffer _recentry = FrameBuffer.Empty;

    /// <summary>
    ///  コンストラクタ
    /// </summary>
    public BufferPool()
    {
        //受信データリスト
        this.Frame = [];
    }

#pragma warning disable CS1591 // 必要な XML コメントがありません

    /// <summary>
    /// Scanning backwards, the last LowerCommand-0 frame becomes beforeBit and the one before it
    /// afterBit; with LowerCommand values 0,1,2,0,1,2,0,1 the result is indices 3–5.
    /// </summary>
    public IEnumerable<FrameBuffer> GetOneCycleFrames()
    {
        lock (this.Frame)
        {
            int beforeBit = -1;
            int afterBit = -1;

            for (int i = Frame.Count - 1; i >= 0; i--)
            {
                if (this.Frame[i].LowerCommand != 0)
                {
                    continue;
                }

                if (beforeBit == -1)
                {
                    beforeBit = i;
                }
                else if (afterBit == -1)
                {
                    afterBit = i;
                    break;
                }
            }

            if (beforeBit != -1 && afterBit != -1)
            {
                // The range stops just before beforeBit, so the cycle still filling is left out;
                // GetRange returns a new list that callers can iterate without the lock.
                return this.Frame.GetRange(index: afterBit, count: beforeBit - afterBit);
            }
            else if (beforeBit != -1)
            {
                // With only one cycle start, the partial cycle from it to the end is returned.
                return this.Frame.GetRange(index: beforeBit, count: this.Frame.Count - beforeBit);
            }
            else
            {
                // With no cycle start at all, a snapshot of every frame is returned.
                return [.. this.Frame];
            }
        }
    }

    /// <summary>
    /// Elapsed time from the first frame to the frame at position; an out-of-range position gives
    /// TimeSpan.Zero. These time helpers read the list without locking.
    /// </summary>
    public System.TimeSpan GetPassageTimeSpan(int position)
    {
        if(position < 0 || position > this.Frame.Count - 1)
        {
            return default;
        }

        return this.Frame[position].Time - this.Frame[0].Time;
    }

    public System.DateTime GetPassageTime(int position)
    {
        if (position < 0 || position > this.Frame.Count - 1)
        {
            return System.DateTime.MinValue;
        }

        DateTime unitTime = this.Frame[0].Time;
        TimeSpan span = this.GetPassageTimeSpan(position);

        // Keeps the first frame's date and uses the elapsed hours, minutes, seconds and
        // milliseconds as time of day, dropping whole days: a first frame at 10:00:00 and a target
        // at 10:01:30.250 give that date at 00:01:30.250. Math.Abs turns the parts of a negative
        // span positive.
        return new DateTime(unitTime.Year, unitTime.Month, unitTime.Day, Math.Abs(span.Hours), Math.Abs(span.Minutes), Math.Abs(span.Seconds), Math.Abs(span.Milliseconds));
    }

    public System.DateTime GetHistoryTime(int position)
    {
        if (position < 0 || position > this.Frame.Count - 1)
        {
            return System.DateTime.MinValue;
        }

        return this.Frame[position].Time;
    }

    /// <summary>
    /// Replaces the frame list with compacted frames while holding the lock on Frame.
    /// </summary>
    public void Compaction()
    {
        lock (this.Frame)
        {
            System.Collections.Generic.List<FrameBuffer> cluster = CompactFrames(this.Frame);

            // Clear and AddRange keep the same list object, which is also the lock, rather than
            // replacing it.
            this.Frame.Clear();
            this.Frame.AddRange(cluster);
        }
    }

    public FrameBuffer GetRecentlyCompactFrame()
    {
        lock (this.Frame)
        {
            FrameBuffer buffer = CompactFrames(this.Frame).LastOrDefault();

            // Falls back to the newest raw frame when nothing could be compacted, such as before
            // any LowerCommand-0 frame has arrived.
            return buffer.IsEmpty ? this.Frame.LastOrDefault() : buffer;
        }
    }

    /// <summary>
    /// Returns the trailing run of frames whose LowerCommand equals command, capped at limit
    /// frames.
    /// </summary>
    public IEnumerable<FrameBuffer> GetContinueSameCommandFrames(int command, int limit = 32)
    {
        lock (this.Frame)
        {
            int begin = -1;
            for (int i = this.Frame.Count - 1; i >= 0; i--)
            {
                if (this.Frame[i].LowerCommand != command)
                {
                    break;
                }
                begin = i;

                // With limit 32 and 40 matching frames at the end, the scan stops at Count − 32
                // and returns the newest 32.
                if (this.Frame.Count - begin >= limit)
                {
                    break;
                }
            }

            if (begin == -1)
            {
                // If the newest frame has another command, no run exists and a copy of all frames
                // is returned.
                return new System.Collections.Generic.List<FrameBuffer>(this.Frame);
            }
            else
            {
                return this.Frame.GetRange(begin, this.Frame.Count - begin);
            }
        }
    }

    /// <summary>
    /// Merges each cycle, from one LowerCommand-0 frame up to the next, into one FrameBuffer
    /// stamped with that cycle's start time.
    /// </summary>
    private static System.Collections.Generic.List<FrameBuffer> CompactFrames(System.Collections.Generic.IEnumerable<FrameBuffer> frames)
    {
        System.Collections.Generic.List<FrameBuffer> compact = [];
        System.Collections.Generic.List<DateTime> buffer = [];

        DateTime pushtime = DateTime.MinValue;
        System.Collections.Generic.List<byte> bytes = null;

        foreach (FrameBuffer frame in frames)
        {
            if (frame.LowerCommand == 0)
            {
                // A new cycle start flushes the bytes gathered so far as one merged frame; ToArray
                // copies them, so later changes do not reach it.
                if (bytes != null && bytes.Count > 0)
                {
                    compact.Add(new FrameBuffer(pushtime, bytes.ToArray()));
                    buffer.Add(pushtime);
                }
                if (bytes == null)
                {
                    // The list is created once and never reset, so a slot not rewritten in a later
                    // cycle keeps the earlier cycle's byte.
                    bytes = [];
                }
                pushtime = frame.Time;
            }

            if (bytes == null)
            {
                // Frames before the first cycle start are skipped.
                continue;
            }

            // Each LowerCommand owns a 128-byte block: command 2 writes to 256–383, and Value
            // bytes past 128 are dropped by the check below.
            int beginPosition = frame.LowerCommand * 128;
            for (int i = 0; i <= frame.Value.Length - 1; i++)
            {
                int position = beginPosition + i;

                if (position < ((frame.LowerCommand + 1) * 128))
                {
                    // The list is zero-filled up to position, so slots not yet received stay 0.
                    while (bytes.Count <= position)
                    {
                        bytes.Add(0x00);
                    }

                    bytes[position] = frame.Value[i];
                }
            }
        }

        // Emits the last, possibly partial, cycle unless a cycle with the same start time was
        // already emitted.
        if (buffer.Contains(pushtime) == false && bytes != null && bytes.Count > 0)
        {
            compact.Add(new FrameBuffer(pushtime, bytes.ToArray()));
        }

        return compact;
    }
#pragma warning restore CS1591 // 必要な XML コメントがありません
}
