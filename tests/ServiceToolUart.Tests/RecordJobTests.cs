using System.Reflection;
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
/// The record-file jobs: recording, the replay, the comment edit, the SWRT conversion and the
/// CSV export.
/// </summary>
public sealed class RecordJobTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    // A serial frame of command 0 (one cycle each), 126 bytes before the record's time stamp.
    static FrameBuffer Frame(int k) =>
        new(new DateTime(2016, 8, 23, 14, 37, 5 + k, 420), Enumerable.Range(0, 126).Select(i => (byte)(i == 1 ? 0 : i + k)).ToArray());

    static readonly FrameBuffer[] Frames = [Frame(0), Frame(1), Frame(2)];

    // Records as the save dialog sets it up (SWRT, 1 ms sampling), the frames arriving in the pool
    // one by one as the receiver puts them there.
    string Record()
    {
        var path = Path.Combine(_dir, "record.ddw");
        var recorder = RecordControllerFactory.Create(CommunicationFormat.Serial);
        recorder.RecordEntity = new RecordEntity { FileType = FileType.SWRT, FileName = path, Interval = Interval.Ms1, Cycle = Cycle.OneDay };
        recorder.SerialSetting = new SerialSettingEntity { CommunicationFormat = CommunicationFormat.Serial };
        recorder.BufferPool = new BufferPool();
        recorder.HistoryCollection = [];
        recorder.ProjectEntity = new ProjectEntity();
        recorder.Start();
        foreach (var frame in Frames)
        {
            lock (recorder.BufferPool.Frame) recorder.BufferPool.Frame.Add(frame);
            Assert.True(SpinWait.SpinUntil(() => { lock (recorder.BufferPool.Frame) return recorder.BufferPool.Frame.Count == 0; }, 5000));
        }
        recorder.Stop();
        recorder.ViewBuffer.Stream.Close();
        return path;
    }

    static List<FrameBuffer> ReadBack(FileType type, string path)
    {
        using var stream = (DataFileStream)new FileStreamFactory().GetFileStream(type, 0, CommunicationFormat.Serial, path);
        stream.Read(new FileHeaderFactory().GetFileHeader(type, SystemType.Multi, CommunicationFormat.Serial));
        return Enumerable.Range(0, stream.GetRecordCount()).Select(stream.GetRecord).ToList();
    }

    static void AssertFrames(List<FrameBuffer> frames)
    {
        Assert.Equal(Frames.Select(f => f.Time), frames.Select(f => f.Time));
        Assert.All(frames, (f, i) => Assert.Equal(Frames[i].Value.ToArray(), f.Value[..126].ToArray()));
    }

    [Fact]
    public void RecorderWritesTheFramesItIsFed()
    {
        var path = Record();

        Assert.Equal(FileType.SWRT, FileTypeRecognizer.Recognize(path));
        AssertFrames(ReadBack(FileType.SWRT, path));
    }

    // The opened file replays through the recorder's view buffer, where the history window's
    // records and their times are read.
    [Fact]
    public void OpenedRecordReplaysEachFrameAtItsTime()
    {
        var recorder = RecordControllerFactory.Create(CommunicationFormat.Serial);
        recorder.RecordEntity = new RecordEntity { FileType = FileType.SWRT, FileName = Record() };
        recorder.SerialSetting = new SerialSettingEntity { CommunicationFormat = CommunicationFormat.Serial };
        recorder.BufferPool = new BufferPool();
        recorder.IsCompactable = true;
        recorder.Load();

        var view = recorder.ViewBuffer;
        Assert.Equal(Frames.Select(f => f.Time), Enumerable.Range(0, view.Count).Select(view.GetHistoryTime));
        Assert.Equal(TimeSpan.FromSeconds(2), view.GetPassageTimeSpan(2));
        view.Stream!.Close();
    }

    [Fact]
    public void ConvertedSwrtFileIsARecognisedDd5File()
    {
        var converted = new SwrtFileConvertController(0, CommunicationFormat.Serial).Convert(Record());
        try
        {
            Assert.Equal(FileType.DD5, FileTypeRecognizer.Recognize(converted));
            AssertFrames(ReadBack(FileType.DD5, converted));
        }
        finally
        {
            System.IO.File.Delete(converted);
        }
    }

    [Fact]
    public void EditedCommentReadsBackWhileTheFramesStay()
    {
        var path = Path.Combine(_dir, "edit.ddw");
        System.IO.File.Move(new SwrtFileConvertController(0, CommunicationFormat.Serial).Convert(Record()), path);

        var editor = new EditRecordDialogViewModel { Parameter = DispatchProxy.Create<IParameter, SettingsOnly>() };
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
        AssertFrames(ReadBack(FileType.DD5, path));
    }

    // The record and serial settings the dialogs read; Parameter itself holds WPF-typed indication
    // items and cannot be made here.
    public class SettingsOnly : DispatchProxy
    {
        readonly ReactiveProperty<RecordEntity> _record = new(new RecordEntity());
        readonly ReactiveProperty<SerialSettingEntity> _serial = new(new SerialSettingEntity { CommunicationFormat = CommunicationFormat.Serial });

        protected override object? Invoke(MethodInfo? method, object?[]? args) =>
            method!.Name == "get_RecordSetting" ? _record : method.Name == "get_SerialSetting" ? _serial : throw new NotSupportedException(method.Name);
    }

    // The CSV dialog's export runs OutputController, whose CsvManagerFactory names the indication
    // items (WPF-typed, not loadable here): this runs the raw manager the factory builds for
    // CsvType.Raw on the record's frames, split at two records per file.
    [Fact]
    public void CsvExportWritesHeaderAndOneLinePerFrameSplitAtTheConfiguredSize()
    {
        var frames = ReadBack(FileType.SWRT, Record());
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
