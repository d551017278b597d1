using ICSharpCode.SharpZipLib.Zip;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.File;
using System.Reflection;
using Reactive.Bindings;
using ServiceToolUart.Models;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// The archive jobs: compress into one zip or into parts, combine record files into one.
/// </summary>
public sealed class ArchiveTests : IDisposable
{
    static readonly DateTime T0 = new(2020, 1, 2, 3, 4, 5);
    readonly string _root = Directory.CreateTempSubdirectory().FullName;
    readonly string _dir;

    public ArchiveTests() => _dir = Directory.CreateDirectory(Path.Combine(_root, "d")).FullName;

    public void Dispose() => Directory.Delete(_root, true);

    string Record(FileType type, string name, params int[] seconds)
    {
        var path = Path.Combine(_dir, name);
        using var stream = (DataFileStream)new FileStreamFactory().GetFileStream(type, 0, CommunicationFormat.Serial, path, FileMode.Create, FileAccess.ReadWrite);
        stream.Write(new FileHeaderFactory().GetFileHeader(type, SystemType.Multi, CommunicationFormat.Serial));
        foreach (var s in seconds) stream.Write(new FrameBuffer(T0.AddSeconds(s), [5, 0, (byte)s, 7]));
        return path;
    }

    string[] Files(int count) => Enumerable.Range(0, count).Select(i =>
    {
        var path = Path.Combine(_dir, $"f{i}.ddw");
        var bytes = new byte[3000];
        new Random(i).NextBytes(bytes);
        System.IO.File.WriteAllBytes(path, bytes);
        return path;
    }).ToArray();

    static Dictionary<string, byte[]> Entries(IEnumerable<string> zips) => zips
        .SelectMany(z => { using var zip = new ZipFile(z); return zip.Cast<ZipEntry>().Select(e => (e.Name, new BinaryReader(zip.GetInputStream(e)).ReadBytes((int)e.Size))).ToArray(); })
        .ToDictionary(e => e.Name, e => e.Item2);

    static void AssertHolds(string[] files, Dictionary<string, byte[]> entries) =>
        Assert.Equal(files.ToDictionary(f => Path.GetFileName(f), System.IO.File.ReadAllBytes).OrderBy(e => e.Key), entries.OrderBy(e => e.Key));

    [Fact]
    public void CompressWritesOneZipOfTheChosenFiles()
    {
        var files = Files(2);
        var zip = Path.Combine(_dir, "a.zip");
        using (var process = new CompressController(zip, false, 0))
        {
            process.SetSourceFile(files);
            process.Execute();
        }

        AssertHolds(files, Entries([zip]));
    }

    [Fact]
    public void SplitSmallerThanTheDataGivesPartsHoldingAllOfIt()
    {
        var files = Files(3);
        using (var process = new CompressController(Path.Combine(_dir, "a.zip"), true, 4000))
        {
            process.SetSourceFile(files);
            process.Execute();
        }

        // Parts are named <dir>\a<time>.zip, so off Windows they land beside the folder.
        var parts = Directory.GetFiles(_root, "*.zip", SearchOption.AllDirectories);
        Assert.True(parts.Length > 1);
        AssertHolds(files, Entries(parts));
    }

    [Fact]
    public void CombineGivesOneFileWithTheFramesOfBothInOrder()
    {
        var process = new CombineController { SystemType = SystemType.Multi, Format = CommunicationFormat.Serial, Destination = Path.Combine(_dir, "c.ddw") };
        process.Sources.Add(new CombineEntity { FilePath = Record(FileType.DD5, "a.ddw", 0, 1), StartDate = T0, FinalDate = T0.AddSeconds(1) });
        process.Sources.Add(new CombineEntity { FilePath = Record(FileType.DD5, "b.ddw", 2, 3), StartDate = T0.AddSeconds(2), FinalDate = T0.AddSeconds(3) });
        process.Execute();

        using var stream = (DataFileStream)new FileStreamFactory().GetFileStream(FileType.DD5, 0, CommunicationFormat.Serial, Path.Combine(_dir, "c.ddw"));
        var frames = new BufferPool();
        stream.Seek(0, SeekMode.DataStart);
        stream.Read(frames);
        Assert.Equal([0, 1, 2, 3], frames.Frame.Select(f => (int)(f.Time - T0).TotalSeconds));
        Assert.Equal([0, 1, 2, 3], frames.Frame.Select(f => (int)f.Value[2]));
    }

    [Fact]
    public void CombineListLeavesOutFilesOfAnotherFormat()
    {
        // Parameter itself can't be made here (WPF types): this one answers the two members read.
        var model = new DataArchiveModel(true) { Parameter = DispatchProxy.Create<IParameter, SerialParameter>() };
        Record(FileType.DD5, "a.ddw", 0, 1);
        Record(FileType.SWRT, "b.ddw", 2, 3);

        model.SetFileList(new TreeNode(_dir));

        var listed = Assert.Single(model.CurrentDirectoryFileList);
        Assert.Equal("a.ddw", listed.FileName);
    }

    public class SerialParameter : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? method, object?[]? args) => method!.Name switch
        {
            nameof(IParameter.GetReferableExtensions) => new[] { ".ddw", ".dat" },
            "get_SerialSetting" => new ReactiveProperty<SerialSettingEntity>(new SerialSettingEntity { CommunicationFormat = CommunicationFormat.Serial }),
            _ => throw new NotSupportedException(method.Name),
        };
    }
}
