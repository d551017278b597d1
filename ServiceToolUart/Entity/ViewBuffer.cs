/*
 * Presents recorded and live frames as one indexed sequence for viewing. Frames read lazily from
 * the assigned DataFileStream occupy index 0 up to the file count minus one. In Online mode the
 * newest frame from the BufferPool follows at the next index, or sits at index 0 when no stream is
 * set. A private lock guards the stream and the file-frame list, and the live frame is read under
 * a lock on the pool's Frame collection. GetFrame turns an empty result into an exception, and the
 * time helpers measure against the frame at index 0.
 */
using ServiceToolUart.Extensions;
using ServiceToolUart.File;

namespace ServiceToolUart.Entity;

public sealed class ViewBuffer
{
    private readonly BufferPool _bufferPool;
    private DataFileStream? _stream;
    private LazyFrameList? _fileFrames;
    /// <summary>
    /// The last live frame fetched, kept so that the live slot still has data while the pool is not
    /// ready.
    /// </summary>
    private FrameBuffer _recentlyFrame;

    private readonly object _syncObject;

    /// <summary>
    /// 動作モードを取得・設定。
    /// </summary>
    public OperatingMode Mode { get; set; }

    public CommunicationFormat Format { get; set; }

    public DataFileStream? Stream
    {
        get { return _stream; }
        set
        {
            // Reassigning the same stream is ignored, so its frame list is not rebuilt.
            if (_stream == value) return;

            lock (_syncObject)
            {
                _stream = value;
                // The old frame list is disposed before the new stream's list is created, under
                // the same lock that readers take.
                _fileFrames?.Dispose();
                _fileFrames = null;

                // nullなら読み込み停止
                if (_stream != null)
                {
                    _fileFrames = new LazyFrameList(Stream);
                }
            }
        }
    }

    public int Count
    {
        get
        {
            lock (_syncObject)
            {
                var ret = 0;
                if (_fileFrames != null) ret += _fileFrames.Count;
                // Online adds one slot for the live frame once one is available. For example, 100 file frames online
                // give Count 101, with the live frame at index 100.
                if (Mode == OperatingMode.Online && (_bufferPool.UsingReady || !_recentlyFrame.IsEmpty)) ret++;

                return ret;
            }
        }
    }

    public bool UsingReady
    {
        get { return Count > 0; }
    }

    public FrameBuffer MostOld
    {
        get
        {
            // Returns FrameBuffer.Empty instead of throwing when no frame is available.
            if (!UsingReady) return FrameBuffer.Empty;

            return GetFrame(0);
        }
    }

    public FrameBuffer MostRecently
    {
        get
        {
            if (!UsingReady) return FrameBuffer.Empty;

            return GetFrame(Count - 1);
        }
    }

    public ViewBuffer(BufferPool bufferPool)
    {
        _bufferPool = bufferPool;

        _syncObject = new object();
        _recentlyFrame = FrameBuffer.Empty;
    }

    /// <summary>
    /// 指定したインデックスのフレームデータを取得する。
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public FrameBuffer TryGetFrame(int index)
    {
        lock (_syncObject)
        {
            if (_fileFrames != null)
            {
                // ファイルバッファから取得
                if (index < _fileFrames.Count) return _fileFrames[index];

                // 最新のフレームバッファから取得
                if (index == _fileFrames.Count) return GetRecentlyFrame();

                return FrameBuffer.Empty;
            }

            // Without a stream, the live frame is the only entry and sits at index 0.
            if (index == 0)
            {
                // 最新のフレームバッファから取得
                return GetRecentlyFrame();
            }

            return FrameBuffer.Empty;
        }
    }

    /// <summary>
    /// 指定したインデックスのフレームデータを取得する。
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public FrameBuffer GetFrame(int index)
    {
        var ret = TryGetFrame(index);
        // An empty frame at any index is treated as out of range.
        if (ret.IsEmpty) throw new IndexOutOfRangeException();

        return ret;
    }

    /// <summary>
    /// 計測時間を取得する。
    /// </summary>
    /// <param name="position">インデックス。</param>
    /// <returns>計測時間。取得できなければ未定義値</returns>
    public TimeSpan GetPassageTimeSpan(int position)
    {
        // An out-of-range position gives default, which is TimeSpan.Zero, and position 0 also
        // gives zero.
        if (position < 0 || position > Count - 1) return default;

        var time0 = GetFrame(0).Time;
        var time1 = GetFrame(position).Time;

        return time1 - time0;
    }

    /// <summary>
    /// 計測時間を取得する。
    /// </summary>
    /// <param name="position">インデックス。</param>
    /// <returns>計測時間。取得できなければ DateTime.MinValue</returns>
    public DateTime GetPassageTime(int position)
    {
        if (position < 0 || position > Count - 1) return DateTime.MinValue;

        var time0 = GetFrame(0).Time;
        var time1 = GetPassageTimeSpan(position);

        // Places the elapsed time as a time of day on frame 0's date, dropping whole days, so an
        // elapsed time of 1 day 1:30:15 gives 01:30:15 on that date.
        return new DateTime(time0.Year, time0.Month, time0.Day, Math.Abs(time1.Hours), Math.Abs(time1.Minutes), Math.Abs(time1.Seconds), Math.Abs(time1.Milliseconds));
    }

    /// <summary>
    /// 履歴時間を取得する。
    /// </summary>
    /// <param name="position">インデックス。</param>
    /// <returns>履歴時間。取得できなければ DateTime.MinValue</returns>
    public DateTime GetHistoryTime(int position)
    {
        if (position < 0 || position > Count - 1) return DateTime.MinValue;

        var ret = GetFrame(position);

        return ret.Time;
    }

    public void ResetCount()
    {
        lock (_syncObject)
        {
            _fileFrames?.ResetCount();
        }
    }

    public void Force(bool compact)
    {
        // A stream must be set before this is called, because the null-forgiving access expects
        // the frame list to exist.
        _fileFrames!.Force(compact);
    }

    public List<FrameBuffer> ToList()
    {
        // Count is read once, so the loop bound and the list capacity match.
        var count = Count;
        var ret = new List<FrameBuffer>(count);

        for (var i = 0; i < count; i++) ret.Add(GetFrame(i));

        return ret;
    }

    private FrameBuffer GetRecentlyFrame()
    {
        // オフラインの場合はここには来ない。バッファプールが存在しない。
        if (Mode != OperatingMode.Online) return FrameBuffer.Empty;

        // Locks the pool's Frame collection while the newest entry is read.
        lock (_bufferPool.Frame)
        {
            if (_bufferPool.UsingReady)
            {
                // When Format.UseCommand() holds, a compact frame is taken from the pool;
                // otherwise the pool's last raw frame is used.
                _recentlyFrame = Format.UseCommand() ? _bufferPool.GetRecentlyCompactFrame() : _bufferPool.Frame[^1];

                if (_recentlyFrame.IsEmpty)
                {
                    throw new InvalidOperationException("直近のデータが 空 です。");
                }
            }
        }

        // If the pool is not ready, the previously fetched frame is returned again, or Empty if no
        // frame was ever fetched.
        return _recentlyFrame;
    }
}
