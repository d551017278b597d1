/*
 * Tests that record files written through the stream factory read back. Each test writes a header
 * and then its frames into a file in a temporary directory, and either walks the frames back with
 * LazyFrameList or has FileTypeRecognizer name the file type. xUnit creates a new instance for
 * every test, so each test gets its own directory, and Dispose deletes it with everything in it.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.File;
using Xunit;

namespace ServiceToolUart.Tests;

public sealed class RecordFileTests : IDisposable
{
    static readonly DateTime T0 = new(2016, 8, 23, 14, 37, 5, 420);
    readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    string Write(FileType type, string extension, params FrameBuffer[] frames) => Write(type, extension, CommunicationFormat.Serial, frames);

    string Write(FileType type, string extension, CommunicationFormat format, params FrameBuffer[] frames)
    {
        var path = Path.Combine(_dir, "record" + extension);
        var header = new FileHeaderFactory().GetFileHeader(type, SystemType.Multi, format);
        // The using declaration closes the stream when the method returns, so the file is complete
        // before its path is handed to a reader. The header must be written before any frame.
        using var stream = (DataFileStream)new FileStreamFactory().GetFileStream(type, 0, format, path, FileMode.Create, FileAccess.ReadWrite);
        stream.Write(header);
        foreach (var frame in frames) stream.Write(frame);
        return path;
    }

    static List<FrameBuffer> Walk(FileType type, string path)
    {
        // ToList reads every frame before the using disposes the list and its stream, so the
        // returned frames no longer depend on the file.
        using var list = new LazyFrameList((DataFileStream)new FileStreamFactory().GetFileStream(type, 0, CommunicationFormat.Serial, path));
        return list.ToList();
    }

    // Command bytes 5, 0, then low-nibble data: values every one of these formats keeps.
    static byte[] Frame(int k) => Enumerable.Range(0, 20).Select(i => (byte)(i == 0 ? 5 : i == 1 ? 0 : (i + k) % 16)).ToArray();

    // A DD4/HWS record: outdoor bytes 0-619 (interleaved five ways), and for DD4 one indoor block.
    static byte[] Record(int length)
    {
        // Outdoor bytes follow i % 251, so byte 300 holds 49. Only records longer than 745 bytes,
        // the DD4 length here, get the 0x77 byte at 620 and 0xFF at 744.
        var record = new byte[length];
        for (int i = 0; i < 620; i++) record[i] = (byte)(i % 251);
        if (length > 745) { record[620] = 0x77; record[744] = 0xFF; }
        return record;
    }

    [Theory]
    [InlineData(FileType.DD5)]
    [InlineData(FileType.DDCustom)]
    [InlineData(FileType.SWRT)]
    [InlineData(FileType.SWRT2k)]
    public void FramesWrittenAreWalkedBack(FileType type)
    {
        var path = Write(type, ".rec", new FrameBuffer(T0, Frame(0)), new FrameBuffer(T0.AddSeconds(1), Frame(1)));

        var frames = Walk(type, path);

        Assert.Equal(new[] { T0, T0.AddSeconds(1) }, frames.Select(f => f.Time));
        // Each frame is compared only over its first 16 bytes.
        Assert.Equal(Frame(0)[..16], frames[0].Value[..16].ToArray());
        Assert.Equal(Frame(1)[..16], frames[1].Value[..16].ToArray());
    }

    // A DD5 stream handed in (as the table manager hands in a memory stream) is read in the format
    // given: a processor-board frame is a record of its own whatever its second byte.
    [Fact]
    public void Dd5StreamHandedInIsReadInItsFormat()
    {
        byte[] frame = [5, 1, 3, 4];
        var path = Write(FileType.DD5, ".dd5", CommunicationFormat.ToProcessorBoard, new FrameBuffer(T0, frame), new FrameBuffer(T0.AddSeconds(1), frame));

        using var list = new LazyFrameList((DataFileStream)new FileStreamFactory().GetFileStream(FileType.DD5, 0, CommunicationFormat.ToProcessorBoard, new MemoryStream(System.IO.File.ReadAllBytes(path))));

        Assert.Equal(new[] { T0, T0.AddSeconds(1) }, list.Select(f => f.Time));
    }

    // A DD4/HWS record is one cycle: its outdoor frames and indoor blocks, each at its command * 128.
    [Theory]
    [InlineData(FileType.DD4, 8638, 8 * 128 + 2, 0x77)]
    [InlineData(FileType.Hws, 638, 4 * 128 + 2, 4)]
    public void Dd4RecordIsWalkedAsOneCycle(FileType type, int length, int lastBlock, int lastByte)
    {
        var path = Write(type, ".rec", new FrameBuffer(T0, Record(length)), new FrameBuffer(T0.AddSeconds(1), Record(length)));

        var frames = Walk(type, path);

        // The record keeps the time to the second.
        Assert.Equal(new[] { T0.AddMilliseconds(-420), T0.AddMilliseconds(580) }, frames.Select(f => f.Time));
        // Index 2 onward of the first walked frame holds every fifth outdoor byte, 5k % 251: k =
        // 60 gives record byte 300, which is 49.
        Assert.Equal(Enumerable.Range(0, 124).Select(k => (byte)(k * 5 % 251)), frames[0].Value[2..126].ToArray());
        // The offset is command * 128 + 2: 1026 for DD4, where the 0x77 written at record byte 620
        // is expected, and 514 for HWS.
        Assert.Equal(lastByte, frames[1].Value[lastBlock]);
    }

    [Theory]
    [InlineData(FileType.SWRT, ".swr")]
    [InlineData(FileType.DD5, ".dd5")]
    [InlineData(FileType.Hws, ".hws")]
    [InlineData(FileType.DD4, ".dd4")]
    public void RecognizerNamesWrittenFile(FileType type, string extension)
    {
        // DD4 and HWS are given full records of their own length, and the other types get the
        // 20-byte frame.
        var frame = type is FileType.DD4 or FileType.Hws ? Record(type == FileType.DD4 ? 8638 : 638) : Frame(0);
        var path = Write(type, extension, new FrameBuffer(T0, frame), new FrameBuffer(T0.AddSeconds(1), frame));

        Assert.Equal(type, FileTypeRecognizer.Recognize(path));
    }

    [Fact]
    public void RecognizerRefusesShortForeignFile()
    {
        var path = Path.Combine(_dir, "foreign.txt");
        System.IO.File.WriteAllText(path, "not a record file");

        // A short text file that is not a record is named FileType.None rather than some record
        // type.
        Assert.Equal(FileType.None, FileTypeRecognizer.Recognize(path));
    }
}
