/*
 * Records frames received into a BufferPool into a data file on a worker loop, rotates the file on
 * a time cycle and exposes the file to a ViewBuffer for display. On a fresh recording Start builds
 * the header. It opens a write stream and a separate read stream on the same file, then sets the
 * state to Running. Execute polls every 10 ms, rotates the file when CheckFileUpdate says so, and
 * calls the subclass's SaveFrame when CheckSaveData allows. Pause and Stop raise a stop flag, wait
 * for the loop to end and close the writer. BufferPool, RecordEntity, SerialSetting, ProjectEntity
 * and HistoryCollection must be assigned before Start.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.File;
using ServiceToolUart.Manager;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using static ServiceToolUart.Constants.ApplicationConstant;

namespace ServiceToolUart.Controller
{
    public abstract class RecordController : AbstractController
    {
        #region フィールド

        #region 参照時刻記録フィールド
        /// <summary>
        /// Set to the loop time after each rotation check, so at the next check it still holds the
        /// previous iteration's time and the midnight rule can see the day change.
        /// </summary>
        private DateTime _lastJudgeTime = DateTime.Now;
        /// <summary>
        /// Time of the newest frame CheckSaveData has already seen; a save happens only on a pass
        /// that finds a newer frame.
        /// </summary>
        private DateTime _lastReceivedTime = DateTime.Now;
        /// <summary>
        /// Time of the last rotation or Start; the cycle rules in CheckFileUpdate compare against
        /// it.
        /// </summary>
        private DateTime _lastUpdateTime = DateTime.Now;
        /// <summary>
        /// Time of the frame marked last; Mark uses it to ignore a repeat on the same frame.
        /// </summary>
        private DateTime _lastMarkTime = DateTime.Now;
        /// <summary>
        /// Time of the last save; CheckSaveData measures the interval from it.
        /// </summary>
        private DateTime _lastSaveTime = DateTime.Now;
        #endregion

        /// <summary>ファイルが変更されたときに発生するイベントハンドラ</summary>
        private FileChangedEventHandler _fileChanged;

        /// <summary>記録ファイルのヘッダー情報</summary>
        private AbstractFileHeader _header;

        private BufferPool _bufferPool;
        private ProjectFileManager _projectFileManager;
        /// <summary>
        /// Polled by the Execute loop; Pause, Stop and the loop's error handler set it to end the
        /// loop.
        /// </summary>
        private bool _isStopped = false;

        /// <summary>記録した受信文字列を保存している回数</summary>
        protected int _saveRecordCount = 0;

        #endregion

        #region プロパティ

        /// <summary>履歴コレクション</summary>
        [XmlArrayItem(typeof(HistoryEntity)), XmlArray("History")]
        public HistoryCollection HistoryCollection { get; set; }

        /// <summary>プロジェクトの設定値</summary>
        [XmlIgnore]
        public ProjectEntity ProjectEntity { get; set; }

        /// <summary>記録設定値</summary>
        public RecordEntity RecordEntity { get; set; }

        /// <summary>シリアルポートの設定値</summary>
        public SerialSettingEntity SerialSetting { get; set; }

        /// <summary>受信したデータ</summary>
        public ServiceToolUart.File.BufferPool BufferPool
        {
            get => _bufferPool;
            set
            {
                _bufferPool = value;
                // Assigning a pool always builds a new ViewBuffer on it and drops the previous
                // view's mode and stream, so the pool must be set before Start or Load configure
                // the view.
                ViewBuffer = new ViewBuffer(value);
            }
        }

        /// <summary>表示したデータ</summary>
        public ViewBuffer ViewBuffer { get; private set; }

        /// <summary>記録したレコード数</summary>
        public int RecordCount => WriteStream == null ? 0 : this.WriteStream.RecordCount;

        /// <summary>保存用のファイルストリーム</summary>
        protected DataFileStream WriteStream { get; private set; }

        /// <summary>履歴バッファ</summary>
        protected HistoryBuffer History { get; private set; }

        /// <summary>最終保存時間</summary>
        public DateTime? LastSaveTime => this._lastSaveTime;

        /// <summary>ファイルに書き込んだ時刻</summary>
        public DateTime? FirstSaveTime { get; private set; }

        /// <summary>保存したレコード数</summary>
        public int SaveCount => this._saveRecordCount;

        /// <summary>コンパクトビューを使用するか</summary>
        public bool IsCompactable { get; set; }

        #endregion

        #region イベント
        /// <summary>
        /// Handlers receive the new file path; OnFileChanged decides which thread they run on.
        /// </summary>
        public delegate void FileChangedEventHandler(object sender, FileChangedEventArgs e);

        /// <summary>
        /// 記録ファイルが切り替わったときに発生するイベント
        /// </summary>
        public event FileChangedEventHandler FileChanged
        {
            add { this._fileChanged += value; }
            remove { this._fileChanged -= value; }
        }
        #endregion

        /// <summary>
        /// Starts as Stoped, so the first Start creates a new file and header. Pause leaves it at
        /// Pause, so the next Start appends instead.
        /// </summary>
        public RecordState RecordState { get; set; } = RecordState.Stoped;

        #region パブリックメソッド
        public override void Start()
        {
            this._isStopped = false;

            // _lastReceivedTime is not reset here, so a frame already seen before a pause is not
            // treated as new.
            var date       = DateTime.Now;
            _lastJudgeTime = date;
            _lastSaveTime  = date;
            _lastUpdateTime= date;
            _lastMarkTime  = date;

            // Save statistics restart on every Start, including a resume after Pause.
            this.FirstSaveTime = null;
            this._saveRecordCount = 0;

            // 取得状態が停止であれば
            FileMode writeFileMode = FileMode.OpenOrCreate;
            // A fresh recording creates or truncates the file, drops old marks and builds a header
            // from file type, system type and format. On resume the file opens with OpenOrCreate
            // and the previous header object is kept.
            if (this.RecordState == RecordState.Stoped)
            {
                writeFileMode = FileMode.Create;
                this.ProjectEntity?.MarkCollection.Clear();

                // ファイルヘッダーを作成する
                FileHeaderFactory fileHeaderFactory = new();
                this._header = fileHeaderFactory.GetFileHeader(this.RecordEntity.FileType, this.RecordEntity.SystemType, this.SerialSetting.CommunicationFormat);
            }

            // 保存ファイルストリームを作成する
            FileStreamFactory fileStreamFactory = new();
            // The writer shares ReadWrite so that the ViewBuffer's separate read stream on the
            // same file, opened below, can exist alongside it.
            this.WriteStream = (DataFileStream)fileStreamFactory.GetFileStream(this.RecordEntity.FileType, this.RecordEntity.FileVersion, this.SerialSetting.CommunicationFormat, this.RecordEntity.FileName, writeFileMode, FileAccess.ReadWrite, FileShare.ReadWrite);

            // ポーズ中であれば末尾へ移動
            if (this.RecordState == RecordState.Pause)
            {
                // On resume, writing continues after the existing records instead of overwriting
                // from the start.
                this.WriteStream.Seek(0, SeekMode.End);
            }

            this.ViewBuffer.Mode = OperatingMode.Record;
            this.ViewBuffer.Format = this.SerialSetting.CommunicationFormat;
            this.ViewBuffer.Stream = (DataFileStream)fileStreamFactory.GetFileStream(this.RecordEntity.FileType, this.RecordEntity.FileVersion, this.SerialSetting.CommunicationFormat, this.RecordEntity.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            // Created once and reused; it must exist before UpdateProjectFile and Mark write the
            // .cfg file.
            if(_projectFileManager == null)
            {
                _projectFileManager = new();
            }
            UpdateProjectFile();

            // バッファを初期化
            this.History = new HistoryBuffer
            {
                FrameCount = this.RecordEntity.FrameCount,
            };

            // 履歴登録
            this.HistoryCollection.AddFileHistory(this.RecordEntity.FileName, this.ProjectEntity.SystemType);

            // 実際の処理
            base.Start();

            // 記録中とする
            this.RecordState = RecordState.Running;         
        }

        /// <summary>
        /// 記録を中断するメソッド
        /// </summary>
        public void Pause()
        {
            // 記録中でなければ何もしない
            if (this.RecordState != RecordState.Running)
                return;

            // 記録中であっても、未初期化の場合は何もしない
            if (this.WorkerThread == null || (this.WorkerThread.ThreadState & System.Threading.ThreadState.Running) != 0)
                return;

            // Raising the flag and then calling Join(-1) waits with no timeout for Execute to
            // leave its loop, so the writer is closed only after the last save has finished.
            this._isStopped = true;

            // 処理スレッドが終わるまで処理終了を遅らせます。
            this.WorkerThread.Join(-1);

            this.WriteStream.Close();

            // Pause keeps the header, marks and file name, so the next Start resumes appending to
            // the same file.
            this.RecordState = RecordState.Pause;
        }

        /// <summary>
        /// 記録を停止するメソッド
        /// </summary>
        public override void Stop()
        {
            // 記録中でなければ何もしない
            if (this.RecordState != RecordState.Running)
                return;

            // 記録中であっても、未初期化の場合は何もしない
            if (this.WorkerThread == null || (this.WorkerThread.ThreadState & System.Threading.ThreadState.Running) != 0)
                return;

            this._isStopped = true;

            // 処理スレッドが終わるまで処理終了を遅らせます。
            this.WorkerThread.Join(-1);

            // Closed only after the worker has ended, so no write races the close.
            this.WriteStream.Close();
            if (this.RecordEntity.HiddenMode)
            {
                // In hidden mode the finished file is also converted into a .dat file of type SWRT
                // in the same folder.
                this.Convert(this.RecordEntity.FileName);
            }

            // Stoped makes the next Start begin a new file with a new header.
            this.RecordState = RecordState.Stoped;
        }

        /// <summary>
        /// マークを付けるメソッド
        /// </summary>
        public void Mark()
        {
            // Skips a second mark on the same newest frame; while no records have been written it
            // always adds one.
            if (this.RecordCount != 0 && this._lastMarkTime.Equals(this.BufferPool.MostRecently.Time))
            {
                return;
            }

            this._lastMarkTime = this.BufferPool.MostRecently.Time;
            // The mark's number is the count of records written so far, and its time is the newest
            // frame's time; UpdateFileName later renumbers or drops it.
            this.ProjectEntity.MarkCollection.Add(new MarkEntity(this.RecordCount, this._lastMarkTime));

            var projFilePath = this.RecordEntity.FileName;
            // The project file sits beside the data file with ".cfg" appended to the full name,
            // for example rec\a.ddw becomes rec\a.ddw.cfg. Unlike UpdateProjectFile, this writes
            // for every file type.
            projFilePath = Path.GetDirectoryName(projFilePath) + "\\" + Path.GetFileName(projFilePath) + ".cfg";
            _projectFileManager.Write(projFilePath, ProjectEntity);
            return;
        }

        /// <summary>
        /// コンバート
        /// </summary>
        /// <param name="source">元のファイル名</param>
        private void Convert(string source)
        {
            // Keeps the folder and replaces the extension, for example rec\a.ddw becomes
            // rec\a.dat.
            string destination = Path.GetDirectoryName(source) + "\\" + Path.GetFileNameWithoutExtension(source) + ".dat";
            this.Convert(source, destination);
        }

        /// <summary>
        /// コンバート
        /// </summary>
        /// <param name="source">元のファイル名</param>
        /// <param name="destination">移行先のファイル名</param>
        private void Convert(string source, string destination)
        {
            // The source is described with the current recording's type, version and format; the
            // destination is always type SWRT with the same format.
            ConvertEntity sourceEntity = new()
            {
                CommunicationFormat = this.SerialSetting.CommunicationFormat,
                FileType = this.RecordEntity.FileType,
                FileVersion = this.RecordEntity.FileVersion,
            };
            sourceEntity.FilePathCollection.Add(source);

            ConvertEntity destinationEntity = new()
            {
                CommunicationFormat = this.SerialSetting.CommunicationFormat,
                FileType = FileType.SWRT,
            };
            destinationEntity.FilePathCollection.Add(destination);

            ConvertController convertController = new()
            {
                SourceEntity = sourceEntity,
                DestinationEntity = destinationEntity
            };
            // The controller is not kept, so this method does not observe whether the conversion
            // succeeded.
            convertController.BeginExecute();
        }

        /// <summary>
        /// 非同期処理でファイルからデータを取り込む
        /// </summary>
        public void BeginLoad() => Task.Run(this.Load);

        /// <summary>
        /// ファイルからデータを取り込む
        /// </summary>
        public void Load()
        {
            try
            {
                FileStreamFactory factory = new();

                // Received frames are discarded and the view is switched to History mode before
                // Force loads the file with IsCompactable passed through.
                this.BufferPool.Frame.Clear();
                this.ViewBuffer.Mode = OperatingMode.History;
                this.ViewBuffer.Format = this.SerialSetting.CommunicationFormat;
                // This read stream shares Read only, unlike the recording streams that share
                // ReadWrite.
                this.ViewBuffer.Stream = (DataFileStream)factory.GetFileStream(this.RecordEntity.FileType, this.RecordEntity.FileVersion, this.SerialSetting.CommunicationFormat, this.RecordEntity.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                this.ViewBuffer.Force(this.IsCompactable);
                // Success and failure are both reported through OnProcessStateChange rather than
                // thrown, since BeginLoad runs this on a pool task with no caller to catch.
                this.OnProcessStateChange(ProcessState.Completed);
            }
            catch (Exception ex)
            {
                this.OnProcessStateChange(ProcessState.Error, ex);
            }
        }
        #endregion

        #region プロテクトメソッド
        /// <summary>
        /// Subclasses move buffered frames into WriteStream and History here and advance
        /// _saveRecordCount; only Execute's loop calls it.
        /// </summary>
        protected abstract void SaveFrame();
        public override void Execute()
        {
            // The header is written once, before the loop starts.
            this.WriteStream.Write(this._header);
            while (true)
            {
                try
                {
                    // CPUを食わないようにディレイをかける。
                    Task.Delay(10).Wait();

                    // Checked after the delay and before any file work, so once the flag is set no
                    // further rotation or save starts.
                    if (this._isStopped)
                        break;

                    // One timestamp serves this whole iteration. It is stored in _lastJudgeTime
                    // only after CheckFileUpdate, because the midnight rule compares today's day
                    // with the previous iteration's value.
                    DateTime date = DateTime.Now;

                    // 更新ファイルチェック
                    if (this.CheckFileUpdate())
                    {
                        // ファイル名更新
                        this.UpdateFileName();
                    }

                    //データ保存チェック
                    this._lastJudgeTime = date;

                    // After a save, the save times are updated and the view's byte count is reset.
                    if (this.CheckSaveData())
                    {
                        // 保存を行う
                        this.SaveFrame();

                        // Set on the first save after Start or after a rotation, both of which
                        // clear it.
                        if (this.FirstSaveTime == null)
                        {
                            // 最初の保存時間を更新
                            this.FirstSaveTime = date;
                        }

                        // 最後の保存時間を更新
                        this._lastSaveTime = date;

                        // レコードバイト数のカウントをリセットする
                        this.ViewBuffer.ResetCount();
                    }
                }
                // スレッドが割り込まれた場合は無視する
                catch (ThreadInterruptedException)
                {
                }
                catch (Exception ex)
                {
                    // Any other exception is logged, ends the loop on its next pass and runs Stop
                    // on a separate task. Calling Stop here directly would make the worker thread
                    // Join itself and never return.
                    this.TraceWrite(ex);
                    this._isStopped = true;
                    Task.Run(this.Stop);
                }
            }
        }

        /// <summary>
        /// 例外発生時のトレース出力
        /// </summary>
        /// <param name="ex">発生した例外</param>
        protected void TraceWrite(Exception ex)
        {
            // トレースを記録する
            StringBuilder message = new();
            // The two-character text backslash-n marks line breaks and is replaced by
            // Environment.NewLine below, giving one field per line.
            message.AppendFormat("[{0}]\\n", DateTime.Now);
            message.AppendFormat("(HashCode)  0x{0:X}\\n", ex.Source.GetHashCode());
            message.AppendFormat("(Source)    {0}\\n", ex.Source);
            message.AppendFormat("(Name)      {0}\\n", ex.TargetSite.Name);
            message.AppendFormat("(Exception) {0}\\n", ex.Message);
            message.AppendFormat("(StackTrace)\\n{0}\\n", ex.StackTrace);
            message = message.Replace("\\n", Environment.NewLine);

            // トレース出力
            Trace.WriteLine(message.ToString());

            // Logs go to a "log" folder under the application path, created on demand. Each local
            // day gets one file, named by product name and date, and each call appends to it.
            string logDirPath = AppUtils.GetAppPath() + "\\log";
            if (!Directory.Exists(logDirPath))
            {
                Directory.CreateDirectory(logDirPath);
            }

            string logFilePath = $"{logDirPath}\\{AppUtils.GetProductName()}{DateTime.Now:yyyy-MM-dd}.log";
            using StreamWriter w = new(logFilePath, true);
            w.Write(message.ToString());
            w.Close();
        }

        /// <summary>
        /// 記録ファイル変更時に発行するメソッド
        /// </summary>
        protected void OnFileChanged() => this.OnFileChanged(new FileChangedEventArgs(this.RecordEntity.FileName));

        protected void OnFileChanged(string filePath) => this.OnFileChanged(new FileChangedEventArgs(filePath));

        /// <summary>
        /// 記録ファイル変更時に発行するメソッド
        /// </summary>
        protected void OnFileChanged(FileChangedEventArgs e)
        {
            // With no subscribers nothing is raised.
            if (this._fileChanged == null)
                return;

            // With a synchronizing object set, handlers are queued to its thread through
            // BeginInvoke without waiting. Otherwise they run synchronously on the calling thread,
            // which is the worker thread when raised during a rotation.
            if (this.SynchronizingObject != null)
            {
                this.SynchronizingObject.BeginInvoke(this._fileChanged, [ this, e ]);
            }
            else
            {
                this._fileChanged.Invoke(this, e);
            }
        }
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 記録ファイル更新時刻チェック
        /// </summary>
        /// <returns>記録ファイルを更新するのであればTrue/それ以外はFalse</returns>
        private bool CheckFileUpdate()
        {
            // 保管指定時刻
            DateTime enable = this.RecordEntity.UpdateTime;

            // Hourly cycles truncate both times to the whole hour by formatting and parsing, and
            // rotate once the hour difference reaches the cycle's numeric value. Example: last
            // rotation 09:50 and now 10:05 become 09:00 and 10:00, a difference of 1.
            if (this.RecordEntity.Cycle != Cycle.OneDay)
            {
                DateTime nowDateTime = DateTime.Parse(DateTime.Now.ToString("yyyy/MM/dd HH:00:00"));
                DateTime lastDateTme = DateTime.Parse(this._lastUpdateTime.ToString("yyyy/MM/dd HH:00:00"));
                var timeSpan = nowDateTime.Subtract(lastDateTme);
                return timeSpan.Hours >= (int)this.RecordEntity.Cycle;
            }
            else if (enable.Hour != 0 || enable.Minute != 0)
            {
                // Rotates when now is past today's threshold and the last rotation was at or
                // before it. Example: with a 06:30 threshold, a last rotation yesterday at 07:00
                // and now 06:31, the result is true; after rotating, 06:31 is past the threshold,
                // so it stays false until tomorrow.
                DateTime threshold = DateTime.Today + enable.TimeOfDay;
                // 今の時刻が記録時間を過ぎているか判定
                return DateTime.Now > threshold
                    // 前回ファイル作成時刻が記録時間以前か判定
                    && this._lastUpdateTime <= threshold;
            }
            else
            {
                // 前回判定日より、現在日付が経過しているか判定
                return !DateTime.Now.Day.Equals(this._lastJudgeTime.Day);
            }
        }

        /// <summary>
        /// データ保存時間チェック
        /// </summary>
        /// <returns>データをファイルを保存するのであればTrue/それ以外はFalse</returns>
        private bool CheckSaveData()
        {
            // Nothing is saved until the pool reports UsingReady.
            if (!this.BufferPool.UsingReady)
            {
                return false;
            }

            // 前回受信時間以降に新たなフレームデータが有った場合にtrue
            var lastFrame = this.BufferPool.MostRecently;
            // The newest frame's time is remembered even when the interval has not yet elapsed, so
            // a save happens only on a later pass that finds a still newer frame.
            if (this._lastReceivedTime.Equals(lastFrame.Time))
            {
                return false;
            }
            this._lastReceivedTime = lastFrame.Time;

            // Interval's numeric value is taken as milliseconds and divided with integer
            // arithmetic. Example: in the minute branch 150000 gives 150000 / 1000 / 60 = 2, so at
            // least 2 minutes must pass since the last save.
            TimeSpan span = DateTime.Now.Subtract(_lastSaveTime);
            // インターバルが1分以上の場合は分単位で判定する
            if (this.RecordEntity.Interval >= Interval.OneMinute)
            {
                return span.TotalMinutes >= ((int)this.RecordEntity.Interval) / 1000 / 60;
            }
            else
            {
                return span.TotalSeconds >= ((int)this.RecordEntity.Interval) / 1000;
            }
        }

        /// <summary>
        /// 記録ファイルを更新する
        /// </summary>
        private void UpdateFileName()
        {
            // ファイル名を更新する。

            // 古いファイルを閉じます
            this.WriteStream.Close();

            // Rotation order: close the old writer, convert it in hidden mode, then pick a new
            // name in the same folder with the same extension, or ".ddw" when the name is empty.
            if (this.RecordEntity.HiddenMode)
            {
                // 古いファイルを基にdatファイルを作成する
                this.Convert(this.RecordEntity.FileName);
            }

            // 新しいファイル名生成
            string folderPath = Path.GetDirectoryName(this.RecordEntity.FileName);
            string extension = ".ddw";
            if (!string.IsNullOrEmpty(this.RecordEntity.FileName))
            {
                extension = Path.GetExtension(this.RecordEntity.FileName);
            }
            // ファイル名更新
            this.RecordEntity.FileName = FileUtils.GetNewFileName(folderPath, this.RecordEntity.Cycle, extension);                    

            // 新しいファイルを開きます。
            FileStreamFactory factory = new();
            // The new file gets the header followed by every frame held in History, so it starts
            // with the recent history already written.
            this.WriteStream = (DataFileStream)factory.GetFileStream(this.RecordEntity.FileType, this.RecordEntity.FileVersion, this.SerialSetting.CommunicationFormat, this.RecordEntity.FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            this.WriteStream.Write(this._header);
            foreach (FrameBuffer frame in this.History.ToArray())
            {
                this.WriteStream.Write(frame);
            }
            // The view moves to a read stream on the new file.
            this.ViewBuffer.Stream = (DataFileStream)factory.GetFileStream(this.RecordEntity.FileType, this.RecordEntity.FileVersion, this.SerialSetting.CommunicationFormat, this.RecordEntity.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // 履歴に登録
            this.HistoryCollection.AddFileHistory(this.RecordEntity.FileName, this.ProjectEntity.SystemType);

            // マーク位置の補正
            var remove = 0;
            // Marks are renumbered to their position in History by received time, and marks whose
            // time is not found are removed; i - remove keeps the index on the next unvisited
            // mark. Example: with marks A, B, C and A missing, i = 0 removes A, then i = 1 and 2
            // read indexes 0 and 1, which are B and C.
            int markCount = this.ProjectEntity.MarkCollection.Count;
            for (int i = 0; i < markCount; i++)
            {
                MarkEntity mark = this.ProjectEntity.MarkCollection[i - remove];
                int no = this.History.FindHistory(mark.ReceivedTime);
                if (no < 0)
                {
                    this.ProjectEntity.MarkCollection.Remove(mark);
                    remove++;
                }
                else
                {
                    mark.No = no;
                }
            }
            UpdateProjectFile();

            // Resetting these makes later rotation checks and save statistics count from the new
            // file.
            this._lastUpdateTime = DateTime.Now;
            this.FirstSaveTime = null;
            this._saveRecordCount = 0;

            // ファイルが変更されたイベントを発行
            this.OnFileChanged();
        }

        /// <summary>
        /// プロジェクトファイルの保存
        /// </summary>
        private void UpdateProjectFile()
        {
            // Only DD5 recordings keep a .cfg project file here.
            if (this.RecordEntity.FileType != FileType.DD5)
            {
                return;
            }
            var projFilePath = this.RecordEntity.FileName;
            projFilePath = Path.GetDirectoryName(projFilePath) + "\\" + Path.GetFileName(projFilePath) + ".cfg";
            _projectFileManager.Write(projFilePath, ProjectEntity);
        }

        #endregion
    }
}
