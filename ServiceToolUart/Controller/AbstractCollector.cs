using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Measurement;

namespace ServiceToolUart.Controller;

/// <summary>
/// 装置からデータを収集するコントローラーの抽象クラスです。
/// </summary>
public abstract class AbstractCollector : AbstractController
{
    /// <summary>
    /// 通信コントローラー
    /// </summary>
    protected readonly UartController _uart;

    /// <summary>
    /// 受信監視
    /// </summary>
    protected readonly AbstractScrutineer _scrutineer;

    /// <summary>
    /// コレクターを初期化します。
    /// </summary>
    /// <param name="uart">通信コントローラー</param>
    /// <param name="scrutineer">受信監視</param>
    protected AbstractCollector(UartController uart, AbstractScrutineer scrutineer)
    {
        _uart = uart;
        _scrutineer = scrutineer;
    }

    /// <summary>
    /// 取消要求
    /// </summary>
    public bool CancelExecute { get; set; }

    /// <summary>
    /// 実行全体のタイムアウトを有効にする場合はtrue
    /// </summary>
    public bool CanExecuteTimeout { get; set; }

    /// <summary>
    /// 受信待ちのタイムアウト時間（ミリ秒）。0は無制限。
    /// </summary>
    public int ReceiverTimeout { get; set; }

    /// <summary>
    /// 実行全体のタイムアウト時間（ミリ秒）。CanExecuteTimeoutがtrueの場合に有効。
    /// </summary>
    public long LimitExecuteTimeout { get; set; } = 60000;

    /// <summary>
    /// 通信設定
    /// </summary>
    public SerialSettingEntity SerialSetting { get; set; } = new();

    /// <summary>
    /// 記録設定
    /// </summary>
    public RecordEntity RecordSetting { get; set; } = new();

    /// <summary>
    /// 収集完了後に記録開始を行う必要がある場合はtrue
    /// </summary>
    public bool IsNeedAddAction { get; set; }

    /// <summary>
    /// 実行中の場合はtrue
    /// </summary>
    public bool IsAlive => WorkerThread?.IsAlive == true;

    /// <summary>
    /// 収集が完了した場合はtrue
    /// </summary>
    public bool IsCompleted { get; private set; }

    /// <summary>
    /// ブロック受信開始イベント
    /// </summary>
    public event EventHandler<BlockReceivingEventArgs>? BlockReceiving;

    /// <summary>
    /// 回復完了イベント
    /// </summary>
    public event EventHandler<RecoverCompletedEventArgs>? RecoverCompleted;

    /// <summary>
    /// 収集したプロダクト情報ファイルを記録ファイルと同じ名前の".info"ファイルとして複写します。
    /// </summary>
    /// <param name="recordFileName">記録ファイル名</param>
    public void CopyProductFile(string recordFileName)
    {
        var productFile = Path.Combine(AppUtils.GetTempDirectory(), AppUtils.GetAppSetting("Product"));
        if (IsCompleted && !string.IsNullOrEmpty(recordFileName) && System.IO.File.Exists(productFile))
        {
            System.IO.File.Copy(productFile, Path.ChangeExtension(recordFileName, ".info"), true);
        }
    }

    /// <summary>
    /// ブロック受信開始イベントを発生させます。
    /// </summary>
    /// <param name="current">ブロック番号</param>
    /// <param name="last">最後のブロック番号</param>
    protected void OnBlockReceiving(int current, int last)
    {
        BlockReceiving?.Invoke(this, new BlockReceivingEventArgs(current, last));
    }

    /// <summary>
    /// 回復完了イベントを発生させます。
    /// </summary>
    /// <param name="collectData">収集データ</param>
    protected void OnRecoverCompleted(EepromCollectData collectData)
    {
        IsCompleted = true;
        RecoverCompleted?.Invoke(this, new RecoverCompletedEventArgs(collectData));
    }
}
