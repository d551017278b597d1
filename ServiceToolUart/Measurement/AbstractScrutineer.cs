using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Measurement;

/// <summary>
/// シリアルデータを精査するクラスを定義します。
/// </summary>
public abstract class AbstractScrutineer
{
    #region フィールド
    /// <summary>
    /// 成功カウンタ
    /// </summary>
    protected int _success;

    /// <summary>
    /// 不良カウンタ
    /// </summary>
    protected int _failure;

    /// <summary>
    /// バックグラウンドワーカスレッド
    /// </summary>
    private Thread? _thread;

    /// <summary>
    /// 停止判定
    /// </summary>
    private bool _isStoped;

    /// <summary>
    /// バッファ容量
    /// </summary>
    private readonly int _capacity = 128;
    #endregion

    #region プロパティ
    /// <summary>
    /// 解析スレッドのスレッド優先度を取得または設定します。
    /// </summary>
    public ThreadPriority Priority { get; set; } = ThreadPriority.Normal;

    /// <summary>
    /// 設定値を取得または設定する。
    /// </summary>
    public Entity.RecordEntity RecordEntity { get; set; }

    /// <summary>
    /// シリアルポートの設定値を取得または設定する。
    /// </summary>
    public SerialSettingEntity SerialSetting { get; set; }

    /// <summary>
    /// 作動内容を設定／取得するキュー
    /// </summary>
    public Queue<byte[]> Queue { get; set; }

    /// <summary>
    /// バッファプールを取得する。
    /// </summary>
    public File.BufferPool BufferPool { get; }

    /// <summary>
    /// 成功数を取得する。
    /// </summary>
    public int Success => _success;

    /// <summary>
    /// 不良数を取得する。
    /// </summary>
    public int Failure => _failure;

    /// <summary>
    /// 受信バッファの最大容量を取得します。
    /// </summary>
    protected virtual int Capacity => _capacity;
    #endregion

    #region アブストラクト
    /// <summary>
    /// フレーム始端文字を返します。
    /// </summary>
    protected abstract byte Stx { get; }

    /// <summary>
    /// フレーム終端文字を返します。
    /// </summary>
    protected abstract byte Etx { get; }

    /// <summary>
    /// フレーム長を返します。
    /// </summary>
    protected abstract int PacketLength { get; }

    /// <summary>
    /// 受信したデータを解析します。
    /// </summary>
    protected abstract void Analyze();
    #endregion

    #region 初期化
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AbstractScrutineer()
    {
        // バッファプールの生成
        BufferPool = new File.BufferPool();
    }

    /// <summary>
    /// 受信バッファの最大容量を指定して初期化します。
    /// </summary>
    /// <param name="capacity">受信バッファの最大容量。</param>
    public AbstractScrutineer(int capacity) : this()
    {
        // A capacity of zero or less keeps the default of 128.
        if (capacity > 0) _capacity = capacity;
    }
    #endregion

    #region 制御

    /// <summary>
    /// 解析完了イベント
    /// </summary>
    public event EventHandler Analyzed = null!;

    /// <summary>
    /// 精査スレッドを起動する。
    /// </summary>
    public void Start()
    {
        // The counters are reset on every start. Calling Start while a thread is still running
        // starts a second thread and loses the reference to the first.
        _isStoped = false;
        _success = 0;
        _failure = 0;
        _thread = new Thread(BackgroundWorkerMethod);
        _thread.IsBackground = true;
        _thread.Priority = Priority;
        _thread.Start();
    }

    /// <summary>
    /// 精査スレッドを停止する。
    /// </summary>
    public void Stop()
    {
        // Stop waits with no limit for the loop to see the flag, so an Analyze call that never
        // returns blocks Stop forever.
        if (_thread == null || _thread.ThreadState.HasNotFlag(System.Threading.ThreadState.Running)) return;
        _isStoped = true;
        _thread.Join(-1);
    }
    #endregion

    #region 作動

    /// <summary>
    /// 精査スレッドを制御する。
    /// </summary>
    private void BackgroundWorkerMethod()
    {
        try
        {
            while (true)
            {
                if (_isStoped) return;
                // Polls every 10 ms, so the stop flag is seen within about one Analyze call plus
                // 10 ms.
                Task.Delay(10).Wait();
                Analyze();
            }
        }
        catch (ThreadInterruptedException) { }
    }

    /// <summary>
    /// 測定結果をストアする。
    /// </summary>
    /// <param name="measure">受信データ。</param>
    protected virtual void StoreMeasure(byte[] measure)
    {
        var now = DateTime.Now;
        // Stores a separate copy of the bytes, so the caller may reuse its buffer.
        var bytes = new ArraySegment<byte>(measure.ToArray(), 0, measure.Length).ToArray();
        var frame = new FrameBuffer(now, bytes);

        // The pool works as a ring: only the newest Capacity frames are kept, and the oldest is
        // dropped first. Readers must lock on the same list.
        lock (BufferPool.Frame)
        {
            BufferPool.Frame.Add(frame);
            if (BufferPool.Frame.Count > Capacity)
                BufferPool.Frame.RemoveAt(0);
        }
    }

    /// <summary>
    /// 解析完了イベントを発生させる。
    /// </summary>
    protected virtual void OnAnalyzed()
    {
        Analyzed?.Invoke(this, EventArgs.Empty);
    }
    #endregion
}
