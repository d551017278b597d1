using System.Reflection;
using Livet.Messaging.IO;
using Reactive.Bindings;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.File;
using ServiceToolUart.Manager;
using ServiceToolUart.Models;
using ServiceToolUart.Ranges;
using ServiceToolUart.ViewModels;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// The record-file jobs: recording, opening and the replay, the SWRT conversion, the comment edit
/// and the CSV export.
/// </summary>
public sealed class RecordJobTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    readonly IParameter _settings = DispatchProxy.Create<IParameter, SettingsOnly>();

    // A serial page frame (its command, 0 or 1, at byte 1), 126 bytes before the record's time
    // stamp: the unit sends pages 0 and 1 each cycle.
    static FrameBuffer Frame(int k, int page) =>
        new(new DateTime(2016, 8, 23, 14, 37, 5 + k, 420 + page * 100), Enumerable.Range(0, 126).Select(i => (byte)(i == 1 ? page : i + k + page * 7)).ToArray());

    static readonly FrameBuffer[] Frames = [.. Enumerable.Range(0, 3).SelectMany(k => new[] { Frame(k, 0), Frame(k, 1) })];

    // Records as the save dialog sets it up (the program's record setting, the path and sampling
    // chosen there), the frames arriving in the pool one by one as the receiver puts them there;
    // the recording is paused and resumed after the first cycle.
    string Record()
    {
        var path = Path.Combine(_dir, "record.ddw");
        var save = new SaveRecordDialogViewModel { Parameter = _settings };
        save.FilePath.Value = path;
        save.OKActionDialog();
        var recorder = RecordControllerFactory.Create(CommunicationFormat.Serial);
        recorder.RecordEntity = _settings.RecordSetting.Value;
        recorder.SerialSetting = _settings.SerialSetting.Value;
        recorder.BufferPool = new BufferPool();
        recorder.HistoryCollection = [];
        recorder.ProjectEntity = new ProjectEntity();
        recorder.Start();
        for (int i = 0; i < Frames.Length; i++)
        {
            if (i == 2)
            {
                recorder.Pause();
                recorder.Start();
            }
            lock (recorder.BufferPool.Frame) recorder.BufferPool.Frame.Add(Frames[i]);
            Assert.True(SpinWait.SpinUntil(() => { lock (recorder.BufferPool.Frame) return recorder.BufferPool.Frame.Count == 0; }, 5000));
        }
        recorder.Stop();
        recorder.ViewBuffer.Stream.Close();
        System.IO.File.Delete(_dir + "\\record.ddw.cfg");
        return path;
    }

    static List<FrameBuffer> ReadBack(FileType type, string path)
    {
        using var stream = (DataFileStream)new FileStreamFactory().GetFileStream(type, 0, CommunicationFormat.Serial, path);
        stream.Read(new FileHeaderFactory().GetFileHeader(type, SystemType.Multi, CommunicationFormat.Serial));
        return Enumerable.Range(0, stream.GetRecordCount()).Select(stream.GetRecord).ToList();
    }

    // One record a cycle, at the time of its page 0, holding page n's bytes at n * 128.
    static void AssertRecords(List<FrameBuffer> records)
    {
        Assert.Equal(Frames.Where(f => f.LowerCommand == 0).Select(f => f.Time), records.Select(f => f.Time));
        Assert.All(records, (r, k) =>
        {
            Assert.Equal(Frames[2 * k].Value.ToArray(), r.Value[..126].ToArray());
            Assert.Equal(Frames[2 * k + 1].Value.ToArray(), r.Value[128..254].ToArray());
        });
    }

    // Picks the file in the open dialog as its file dialog would, and presses OK once it is read.
    void Open(string path)
    {
        var open = new OpenRecordDialogViewModel { Parameter = _settings };
        open.Messenger.Raised += (_, message) => ((OpeningFileSelectionMessage)message).Response = [path];
        open.ShowActionDialog();
        Assert.True(SpinWait.SpinUntil(() => open.RecordCount.Value != "", 5000));
        Assert.Equal((path, "3"), (open.FilePath.Value, open.RecordCount.Value));
        open.OKActionDialog();
    }

    [Fact]
    public void RecorderWritesTheCyclesItIsFed()
    {
        var path = Record();

        Assert.Equal(FileType.DD5, FileTypeRecognizer.Recognize(path));
        AssertRecords(ReadBack(FileType.DD5, path));
    }

    // The opened file replays through the recorder's view buffer, where the history window's
    // records and their times are read.
    [Fact]
    public void OpenedRecordReplaysEachCycleAtItsTime()
    {
        Open(Record());

        var recorder = RecordControllerFactory.Create(CommunicationFormat.Serial);
        recorder.RecordEntity = _settings.RecordSetting.Value;
        recorder.SerialSetting = _settings.SerialSetting.Value;
        recorder.BufferPool = new BufferPool();
        recorder.IsCompactable = true;
        recorder.Load();

        var view = recorder.ViewBuffer;
        Assert.Equal(FileType.DD5, recorder.RecordEntity.FileType);
        Assert.Equal(Frames.Where(f => f.LowerCommand == 0).Select(f => f.Time), Enumerable.Range(0, view.Count).Select(view.GetHistoryTime));
        Assert.Equal(TimeSpan.FromSeconds(2), view.GetPassageTimeSpan(2));
        view.Stream!.Close();
    }

    // A cycle's record, read from the file or from the compacted replay, ends with its last page's
    // last byte (page 1's 126 bytes from 128): the CSV export writes every byte of it.
    [Fact]
    public void RecordsEndWithTheirLastPageByte()
    {
        var path = Record();
        Open(path);

        var recorder = RecordControllerFactory.Create(CommunicationFormat.Serial);
        recorder.RecordEntity = _settings.RecordSetting.Value;
        recorder.SerialSetting = _settings.SerialSetting.Value;
        recorder.BufferPool = new BufferPool();
        recorder.IsCompactable = true;
        recorder.Load();
        var replayed = recorder.ViewBuffer.ToList();
        recorder.ViewBuffer.Stream!.Close();

        Assert.All(ReadBack(FileType.DD5, path), r => Assert.Equal(254, r.Value.Length));
        Assert.All(replayed, r => Assert.Equal(254, r.Value.Length));
    }

    // An SWRT file (as the hidden mode writes it) is converted to DD5 as it is opened.
    [Fact]
    public void OpenedSwrtFileIsConvertedToDd5()
    {
        var path = Path.Combine(_dir, "record.dat");
        using (var stream = (DataFileStream)new FileStreamFactory().GetFileStream(FileType.SWRT, 0, CommunicationFormat.Serial, path, FileMode.Create, FileAccess.ReadWrite))
        {
            stream.Write(new FileHeaderFactory().GetFileHeader(FileType.SWRT, SystemType.Multi, CommunicationFormat.Serial));
            foreach (var frame in Frames) stream.Write(frame);
        }

        Open(path);

        var converted = _settings.RecordSetting.Value.FileName;
        try
        {
            Assert.Equal(FileType.DD5, _settings.RecordSetting.Value.FileType);
            Assert.Equal(FileType.DD5, FileTypeRecognizer.Recognize(converted));
            AssertRecords(ReadBack(FileType.DD5, converted));
        }
        finally
        {
            System.IO.File.Delete(converted);
        }
    }

    [Fact]
    public void EditedCommentReadsBackWhileTheRecordsStay()
    {
        var path = Record();

        var editor = new EditRecordDialogViewModel { Parameter = _settings };
        editor.FilePath.Value = path;
        editor.Comment.Value = "Compressor check";
        editor.OKActionDialog();

        using (var stream = (DataFileStream)new FileStreamFactory().GetFileStream(FileType.DD5, 0, CommunicationFormat.Serial, path))
        {
            var header = new Dd5FileHeader(SystemType.None);
            stream.Read(header);
            Assert.Equal("Compressor check", header.Comment);
            Assert.Equal(SystemType.Multi, header.SystemType);
        }
        AssertRecords(ReadBack(FileType.DD5, path));
    }

    // When the recording rolls over to a new file, a mark whose frame has left the history is
    // removed from the project's marks, as RecordController.UpdateFileName does.
    [Fact]
    public void MarkOutsideTheHistoryIsDroppedOnRollover()
    {
        var marks = new MarkCollection { new(1, Frames[0].Time), new(3, Frames[2].Time) };

        Assert.True(marks.Remove(marks[0]));
        Assert.Equal(3, Assert.Single(marks).No);
    }

    // Selecting a file again after a save shows the comment saved last, not the one first read,
    // so a second OK does not write the old comment back.
    [Fact]
    public void ReselectedFileShowsTheCommentSavedLast()
    {
        var path = Record();
        var editor = new EditRecordDialogViewModel { Parameter = _settings };
        editor.Messenger.Raised += (_, message) => { if (message is OpeningFileSelectionMessage open) open.Response = [path]; };
        var shown = new List<string>();
        using var subscription = editor.Comment.Subscribe(x => { lock (shown) shown.Add(x); });
        string Select()
        {
            // The read blanks the comment, then shows the file's.
            lock (shown) shown.Clear();
            editor.ShowActionDialog();
            Assert.True(SpinWait.SpinUntil(() => { lock (shown) return shown.Count == 2; }, 5000));
            // The busy dots end (blank, or never shown for a quick read) before the next selection.
            Assert.True(SpinWait.SpinUntil(() => editor.RunningText.Value is null or "   ", 5000));
            return editor.Comment.Value;
        }
        editor.FilePath.Value = path;
        editor.Comment.Value = "Compressor check";
        editor.OKActionDialog();
        Assert.Equal("Compressor check", Select());

        editor.Comment.Value = "Fan check";
        editor.OKActionDialog();

        Assert.Equal("Fan check", Select());
    }

    // The record and serial settings the dialogs read, the record setting as the program starts
    // with it, and the equipment's file filter; Parameter itself holds WPF-typed indication items
    // and cannot be made here.
    public class SettingsOnly : DispatchProxy
    {
        readonly ReactiveProperty<RecordEntity> _record = new(new ApplicationParameter().RecordSetting);
        readonly ReactiveProperty<SerialSettingEntity> _serial = new(new SerialSettingEntity { CommunicationFormat = CommunicationFormat.Serial });

        protected override object? Invoke(MethodInfo? method, object?[]? args) => method!.Name switch
        {
            "get_RecordSetting" => _record,
            "get_SerialSetting" => _serial,
            nameof(IParameter.GetReferableFilterExtensions) => "*.ddw",
            _ => throw new NotSupportedException(method.Name),
        };
    }

    // The CSV dialog's export runs OutputController, whose CsvManagerFactory names the indication
    // items (WPF-typed, not loadable here): this runs the raw manager the factory builds for
    // CsvType.Raw on the record's frames, split at two records per file.
    [Fact]
    public void CsvExportWritesHeaderAndOneLinePerFrameSplitAtTheConfiguredSize()
    {
        var frames = ReadBack(FileType.DD5, Record());
        var destination = Path.Combine(_dir, "record_1.csv");

        new RawDataCsvManager { OutputRangeFactory = new SplitOutputRangeFactory(2) }.Output(destination, frames.ToArray());

        // Header, one line per frame (its time, then its bytes in hex), and an empty footer line.
        string Hex(FrameBuffer f) => string.Join(",", f.Value.ToArray().Select(b => b.ToString("X2")));
        var first = System.IO.File.ReadAllLines(destination);
        var second = System.IO.File.ReadAllLines(Path.Combine(_dir, "record_2.csv"));
        Assert.Equal((4, 3), (first.Length, second.Length));
        Assert.Equal(["Time,Data", "", "Time,Data", ""], [first[0], first[3], second[0], second[2]]);
        Assert.EndsWith(":05," + Hex(frames[0]), first[1]);
        Assert.EndsWith(":06," + Hex(frames[1]), first[2]);
        Assert.EndsWith(":07," + Hex(frames[2]), second[1]);
        Assert.False(System.IO.File.Exists(Path.Combine(_dir, "record_3.csv")));
    }
}
