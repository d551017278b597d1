/*
 * Lets the user pick an existing recording data file for playback, shows its creation time, record
 * count and comment, and on OK stores its type and path in Parameter.RecordSetting. A file
 * recognized as SWRT is first converted by SwrtFileConvertController and then read as DD5, while
 * the dialog keeps showing the picked path. The read runs on a thread-pool task beside a
 * not-yet-started dot-animation task. The taskCompleted flag keeps a second selection from
 * starting while one is in flight. OKActionDialog depends on GetFileInformation having cached an
 * entry for the current FilePath.
 */
using System.Buffers;
using System.IO;
using System.Reactive.Linq;
using System.Text;
using Livet.Messaging;
using Livet.Messaging.IO;
using Reactive.Bindings;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.File;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;

namespace ServiceToolUart.ViewModels;

public sealed class OpenRecordDialogViewModel : Livet.ViewModel, IRecordDataDialogViewModel
{
    public IParameter Parameter { get; set; }

    public string Title => Resources.OpenRecordDialogTitle;
    public string ActionButtonText => Resources.TextReference;
    public string StatusText => Resources.RecordDataDialog_StatusBar;
    public ReadOnlyReactiveProperty<bool> CanRead { get; private set; }
    public ReadOnlyReactiveProperty<bool> CanEditComment { get; private set; }
    public ReadOnlyReactiveProperty<bool> CanEditSampling { get; private set; }
    /// <summary>
    /// Set to true by OKActionDialog; nothing in this class sets it back to false.
    /// </summary>
    public bool CanExecute { get; set; }
    
    private CompositeFormat _compositeFormatFilter;

    private CompositeFormat CompositeFormatFilter =>
        _compositeFormatFilter ??= CompositeFormat.Parse(Resources.DataFilesFilter_ddwdat);

    private Task BusyingTask { get; set; }
    private int RunningCount { get; set; }
    private string[] _runningDotTexts;
    private CancellationTokenSource BusyingToken { get; set; }
    public ReactivePropertySlim<string> RunningText { get; set; } = new();

    /// <summary>
    /// True while no read is in flight; ShowActionDialog returns early while it is false.
    /// </summary>
    private bool taskCompleted = true;

    public ReactiveProperty<string> FilePath { get; set; } = new();
    public ReactiveProperty<string> Comment { get; set; } = new();
    public ReactiveProperty<Interval> SamplingTime { get; set; } = new(Interval.Ms1);
    public ReactiveProperty<DateTime> CreatedDate { get; set; } = new(DateTime.Today);
    public ReactiveProperty<string> RecordCount { get; set; } = new(string.Empty);

    /// <summary>
    /// Keyed by the path the user picked even when the entry's FilePath is a converted file, so
    /// OKActionDialog can look entries up through FilePath.
    /// </summary>
    private readonly Dictionary<string, FileRecognizedHistory> _historiesCache = new();

    public OpenRecordDialogViewModel()
    {
        CanRead = FilePath.Select(System.IO.File.Exists).ToReadOnlyReactiveProperty(false);
        // Comment and sampling interval are display-only in this dialog.
        CanEditComment = Observable.Return(false).ToReadOnlyReactiveProperty(false);
        CanEditSampling = Observable.Return(false).ToReadOnlyReactiveProperty(false);

        CompositeDisposable.Add(CanRead);
        CompositeDisposable.Add(CanEditComment);
        CompositeDisposable.Add(CanEditSampling);
    }

    protected override void Dispose(bool disposing)
    {
        BusyingToken?.Cancel();
        base.Dispose(disposing);
    }

    public void ShowActionDialog()
    {
        // Ignores the action while a previous read has not yet reached the end of its
        // continuation.
        if (!this.taskCompleted)
            return;

        var message = new OpeningFileSelectionMessage("OpenFileDialog")
        {
            Filter = string.Format(null, CompositeFormatFilter, Parameter.GetReferableFilterExtensions())
        };
        Messenger.Raise(message);
        if (message?.Response == null)
            return;

        var fileName = message.Response.FirstOrDefault();

        InitializeRunning();

        Task.Run(() =>
        {
            // Cleared inside the worker, so further selections are blocked once this task has
            // started running.
            this.taskCompleted = false;
            BusyingTask?.Start();
            GetFileInformation(fileName);
        }).ContinueWith(task =>
        {
            // Read failures are reported inside GetFileInformation rather than through
            // task.Exception; taskCompleted is set back only after the animation is stopped and
            // the message step runs.
            BusyingToken?.Cancel();
            this.RaiseExceptionMessage(task.Exception, "InformationMessage");
            this.taskCompleted = true;
        });
    }

    public void OKActionDialog()
    {
        // Both lookups use the displayed path as the key, so they need an entry added by a
        // successful GetFileInformation for that path.
        Parameter.RecordSetting.Value.FileType = _historiesCache[FilePath.Value].FileType;
        // For a converted SWRT file, the path handed on is the converted file's path, not the one
        // the user picked.
        Parameter.RecordSetting.Value.FileName = _historiesCache[FilePath.Value].FilePath;
        CanExecute = true;
    }

    private void GetFileInformation(string path)
    {
        try
        {
            // Cleared first so a failed read leaves the dialog blank and CanRead false.
            FilePath.Value = "";
            CreatedDate.Value = DateTime.Today;
            RecordCount.Value = "";
            Comment.Value = "";
            if (!_historiesCache.TryGetValue(path, out var history))
            {
                var factory = new FileStreamFactory();
                var header = new FileHeaderFactory();
                var fileType = FileTypeRecognizer.Recognize(path);
                var filePath = path;
                // An SWRT file is converted to DD5 first and then treated as DD5 from here on.
                // Header, stream and FileInfo all use the converted path.
                if (fileType == FileType.SWRT)
                {
                    fileType = FileType.DD5;
                    filePath = new SwrtFileConvertController(Parameter.RecordSetting.Value.FileVersion, Parameter.SerialSetting.Value.CommunicationFormat).Convert(filePath);
                }
                
                var fileHeader = header.GetFileHeader(fileType, SystemType.Multi, Parameter.SerialSetting.Value.CommunicationFormat);
                int recordCount;
                using (var stream =
                       factory.GetFileStream(fileType, Parameter.RecordSetting.Value.FileVersion, Parameter.SerialSetting.Value.CommunicationFormat, filePath))
                {
                    // Only the header is read; the record count comes from the stream afterwards.
                    var dataFileStream = (DataFileStream)stream;
                    dataFileStream.Read(fileHeader);
                    recordCount = dataFileStream.GetRecordCount();
                }
                // A file with no stored records is refused; the catch below wraps this exception
                // like any other.
                if (recordCount == 0)
                    throw new Exception(Resources.RecordDataDialog_NotStoredMessage);
                // For a converted SWRT file, the times shown are those of the converted file.
                var fileInfo = new FileInfo(filePath);
                history = new FileRecognizedHistory
                {
                    FileType = fileType,
                    FilePath = filePath,
                    Created = fileInfo.CreationTime,
                    Updated = fileInfo.LastWriteTime,
                    RecordCount = recordCount
                };
                // Only DD5 and DD4 headers supply a comment; an SWRT source arrives here as DD5.
                switch (fileHeader)
                {
                    case Dd5FileHeader dd5:
                    {
                        // Non-Multi DD5 files are refused like any other read failure.
                        if (dd5.SystemType != SystemType.Multi)
                            throw new ApplicationException("マルチのみ対応しています。");
                        history.Comment = dd5.Comment;
                        break;
                    }
                    case Dd4FileHeader dd4:
                        history.Comment = dd4.Comment;
                        break;
                }

                _historiesCache.Add(path, history);
            }

            // Shows the picked path, not history.FilePath, so the displayed value always matches
            // the cache key.
            FilePath.Value = path;
            CreatedDate.Value = history.Created;
            RecordCount.Value = history.RecordCount.ToString();
            Comment.Value = history.Comment;
        }
        catch (Exception exception)
        {
            // Unlike the edit dialog, failures are reported here and not rethrown, so the worker
            // task completes normally.
            this.RaiseExceptionMessage(
                new ApplicationException(Resources.RecordDataDialog_ReadingFailedMessage, exception), "InformationMessage");
        }
    }

    private void InitializeRunning()
    {
        // The 400 ms wait is longer than one 300 ms tick, giving the old loop time to see
        // cancellation before its task and token are disposed.
        if (BusyingTask?.IsCompleted == false)
        {
            BusyingToken?.Cancel();
            Task.Delay(400).Wait();
        }

        BusyingTask?.Dispose();
        BusyingToken?.Dispose();

        RunningCount = 0;
        _runningDotTexts = ArrayPool<string>.Shared.Rent(4);
        _runningDotTexts[0] = "   ";
        _runningDotTexts[1] = ".  ";
        _runningDotTexts[2] = ".. ";
        _runningDotTexts[3] = "...";
        BusyingToken = new CancellationTokenSource();
        // Created unstarted; ShowActionDialog's worker calls Start.
        BusyingTask = new Task(() =>
        {
            while (true)
            {
                if (BusyingToken.IsCancellationRequested)
                {
                    RunningText.Value = _runningDotTexts[0];
                    ArrayPool<string>.Shared.Return(_runningDotTexts, true);
                    break;
                }

                // Frames cycle 1, 2, 3, 1, ...; frame 0, three spaces, is shown only when the loop
                // stops.
                RunningCount = RunningCount > 2 ? 1 : RunningCount + 1;
                RunningText.Value = _runningDotTexts[RunningCount];
                Task.Delay(300).Wait();
            }
        }, BusyingToken.Token);
    }
}
