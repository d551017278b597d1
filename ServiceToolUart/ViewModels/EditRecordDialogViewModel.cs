/*
 * Lets the user pick an existing recording data file, shows its creation time, record count and
 * comment, and writes an edited comment back into the file header. ShowActionDialog raises an
 * open-file message, then reads the chosen file on a thread-pool task while a separate, not yet
 * started task animates RunningText. The continuation of that worker stops the animation and
 * passes any failure to RaiseExceptionMessage. Read results are cached per path in
 * _historiesCache. OKActionDialog rewrites the header of whatever FilePath holds and drops that
 * path's cache entry. Parameter must be set before either dialog action runs, since both read its
 * serial and record settings.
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

public sealed class EditRecordDialogViewModel : Livet.ViewModel, IRecordDataDialogViewModel
{
    public IParameter Parameter { get; set; }

    public string Title => Resources.EditRecordDialogTitle;
    public string ActionButtonText => Resources.TextRenewal;
    public string StatusText => Resources.RecordDataDialog_StatusBar;
    public ReadOnlyReactiveProperty<bool> CanRead { get; private set; }
    public ReadOnlyReactiveProperty<bool> CanEditComment { get; private set; }
    public ReadOnlyReactiveProperty<bool> CanEditSampling { get; private set; }

    private CompositeFormat _compositeFormatFilter;

    /// <summary>
    /// Parsed once on first use and reused for every later filter string.
    /// </summary>
    private CompositeFormat CompositeFormatFilter =>
        _compositeFormatFilter ??= CompositeFormat.Parse(Resources.DataFilesFilter_ddw);

    private Task BusyingTask { get; set; }
    private int RunningCount { get; set; }
    /// <summary>
    /// Rented from ArrayPool in InitializeRunning and returned by the animation loop when it stops;
    /// the pool may hand back a longer array, but only slots 0 to 3 are used.
    /// </summary>
    private string[] _runningDotTexts;
    private CancellationTokenSource BusyingToken { get; set; }
    public ReactivePropertySlim<string> RunningText { get; set; } = new();

    public ReactiveProperty<string> FilePath { get; set; } = new();
    public ReactiveProperty<string> Comment { get; set; } = new();
    public ReactiveProperty<Interval> SamplingTime { get; set; } = new(Interval.Ms1);
    public ReactiveProperty<DateTime> CreatedDate { get; set; } = new(DateTime.Today);
    public ReactiveProperty<string> RecordCount { get; set; } = new();

    /// <summary>
    /// Keyed by the path exactly as selected; an entry stays until SetFileInformation saves that
    /// path, so reselecting an unsaved file reuses the cached values without opening it.
    /// </summary>
    private readonly Dictionary<string, FileRecognizedHistory> _historiesCache = new();

    public EditRecordDialogViewModel()
    {
        // File.Exists runs on each new FilePath value, so CanRead reflects whether the file
        // existed when the path changed, not later.
        CanRead = FilePath.Select(System.IO.File.Exists).ToReadOnlyReactiveProperty(false);
        // Comment editing follows CanRead; the sampling source emits false once, so the interval
        // is never editable here.
        CanEditComment = CanRead.ToReadOnlyReactiveProperty(false);
        CanEditSampling = Observable.Return(false).ToReadOnlyReactiveProperty(false);

        // Registered with the ViewModel's CompositeDisposable so these subscriptions end when the
        // view model is disposed.
        CompositeDisposable.Add(CanRead);
        CompositeDisposable.Add(CanEditComment);
        CompositeDisposable.Add(CanEditSampling);
    }

    protected override void Dispose(bool disposing)
    {
        // Cancelling lets a running dot animation leave its loop instead of updating RunningText
        // after disposal.
        BusyingToken?.Cancel();
        base.Dispose(disposing);
    }

    public void ShowActionDialog()
    {
        var message = new OpeningFileSelectionMessage("OpenFileDialog")
        {
            Filter = string.Format(null, CompositeFormatFilter, Parameter.GetReferableFilterExtensions())
        };
        Messenger.Raise(message);
        // Without a response nothing is reset or read.
        if (message?.Response == null)
            return;

        // Only the first selected name is used.
        var fileName = message.Response.FirstOrDefault();

        // Must run before Task.Run below, which starts the BusyingTask created here.
        InitializeRunning();

        Task.Run(() =>
        {
            // The animation task is created unstarted, so it only begins ticking here, alongside
            // the file read.
            BusyingTask?.Start();
            GetFileInformation(fileName);
        }).ContinueWith(task =>
        {
            // Runs after success or failure; task.Exception is null after success and holds the
            // wrapped ApplicationException after a failed read.
            BusyingToken?.Cancel();
            this.RaiseExceptionMessage(task.Exception, "InformationMessage");
        });
    }

    public void OKActionDialog()
    {
        // Saves to the path currently shown, which GetFileInformation set from the cache entry; a
        // failure reaches the caller as an ApplicationException.
        SetFileInformation(FilePath.Value);
    }

    private void GetFileInformation(string path)
    {
        try
        {
            // Fields are cleared first so a failed read leaves the dialog blank rather than
            // showing the previous file; an empty FilePath also turns CanRead false.
            FilePath.Value = "";
            CreatedDate.Value = DateTime.Today;
            RecordCount.Value = "";
            Comment.Value = "";
            if (!_historiesCache.TryGetValue(path, out var history))
            {
                var factory = new FileStreamFactory();
                var header = new FileHeaderFactory();
                // No SWRT conversion happens here. The file is read as the recognizer reports it.
                var fileType = FileTypeRecognizer.Recognize(path);
                // The header object is created for the recognized type here and filled by Read
                // below.
                var fileHeader = header.GetFileHeader(fileType, SystemType.Multi, Parameter.SerialSetting.Value.CommunicationFormat);
                int recordCount;
                using (var stream =
                       factory.GetFileStream(fileType, Parameter.RecordSetting.Value.FileVersion, Parameter.SerialSetting.Value.CommunicationFormat, path))
                {
                    // The factory result is cast to DataFileStream for its header Read and
                    // GetRecordCount; the stream is closed before the header contents are
                    // inspected.
                    var dataFileStream = (DataFileStream)stream;
                    dataFileStream.Read(fileHeader);
                    recordCount = dataFileStream.GetRecordCount();
                }
                // Creation and last-write times come from the file system, not from the header.
                var fileInfo = new FileInfo(path);
                history = new FileRecognizedHistory
                {
                    FileType = fileType,
                    FilePath = path,
                    Created = fileInfo.CreationTime,
                    Updated = fileInfo.LastWriteTime,
                    RecordCount = recordCount
                };
                // Only DD5 and DD4 headers supply a comment; for any other header type
                // history.Comment is left unset.
                switch (fileHeader)
                {
                    case Dd5FileHeader dd5:
                    {
                        // DD5 files from a non-Multi system are rejected; the catch below wraps
                        // this like any other read failure.
                        if (dd5.SystemType != SystemType.Multi)
                            throw new ApplicationException("マルチのみ対応しています。");
                        history.Comment = dd5.Comment;
                        break;
                    }
                    case Dd4FileHeader dd4:
                        history.Comment = dd4.Comment;
                        break;
                }

                // The cache holds the comment as it was read. A save drops the entry, so
                // reselecting the same path reads the file again.
                _historiesCache.Add(path, history);
            }

            // Values are copied from the history, so a cache hit and a fresh read fill the dialog
            // the same way; a count of 1200 is shown as "1200".
            FilePath.Value = history.FilePath;
            CreatedDate.Value = history.Created;
            RecordCount.Value = history.RecordCount.ToString();
            Comment.Value = history.Comment;
        }
        catch (Exception exception)
        {
            // Every failure, including the Multi check, becomes an ApplicationException with the
            // reading-failed text and the cause as inner exception, and propagates to the Task.Run
            // continuation.
            throw new ApplicationException(Resources.RecordDataDialog_ReadingFailedMessage, exception);
        }
    }

    /// <summary>
    /// Reopens the file read-write, reads its header, replaces only the comment and writes the
    /// header back through the same stream.
    /// </summary>
    private void SetFileInformation(string path)
    {
        try
        {
            var factory = new FileStreamFactory();
            var header = new FileHeaderFactory();
            var fileType = FileTypeRecognizer.Recognize(path);
            var fileHeader = header.GetFileHeader(fileType, SystemType.Multi, Parameter.SerialSetting.Value.CommunicationFormat);
            using (var stream =
                   factory.GetFileStream(fileType, Parameter.RecordSetting.Value.FileVersion, Parameter.SerialSetting.Value.CommunicationFormat, path, FileMode.Open, FileAccess.ReadWrite))
            {
                var dataFileStream = (DataFileStream)stream;
                // The header is read first so the written header keeps the values read from the
                // file, apart from the comment.
                dataFileStream.Read(fileHeader);
                switch (fileHeader)
                {
                    case Dd5FileHeader dd5:
                        dd5.Comment = Comment.Value;
                        break;
                    case Dd4FileHeader dd4:
                        dd4.Comment = Comment.Value;
                        break;
                }

                // For header types other than DD5 and DD4 the header is written back as read.
                dataFileStream.Write(fileHeader);
            }

            // Dropping the entry makes the next selection of this path reread the file and show
            // the saved comment.
            _historiesCache.Remove(path);
        }
        catch (Exception exception)
        {
            throw new ApplicationException(Resources.EditRecordDialog_Message, exception);
        }
    }

    private void InitializeRunning()
    {
        // A still-running animation is cancelled; the 400 ms wait is longer than the loop's 300 ms
        // tick, so the loop normally reaches its cancellation check before the old task and token
        // are disposed.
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
        // Built with new Task, so it stays unstarted until ShowActionDialog calls Start.
        BusyingTask = new Task(() =>
        {
            while (true)
            {
                // The only exit from the loop: it shows the blank frame and returns the rented
                // array with its contents cleared.
                if (BusyingToken.IsCancellationRequested)
                {
                    RunningText.Value = _runningDotTexts[0];
                    ArrayPool<string>.Shared.Return(_runningDotTexts, true);
                    break;
                }

                // Starting from 0 the count goes 1, 2, 3, and at 3 the test 3 > 2 sends it back to
                // 1, so the blank frame 0 appears only after stopping.
                RunningCount = RunningCount > 2 ? 1 : RunningCount + 1;
                RunningText.Value = _runningDotTexts[RunningCount];
                // Blocks this task's thread for 300 ms per frame; cancellation is noticed on the
                // next pass, so stopping can lag by up to one tick.
                Task.Delay(300).Wait();
            }
        }, BusyingToken.Token);
    }
}
