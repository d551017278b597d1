using System.Xml.Linq;
using ServiceToolUart.Controller;
using ServiceToolUart.Documents;
using ServiceToolUart.Entity;
using ServiceToolUart.Manager;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// The collectors made by CollectorFactory, with the unit played over a pty pair.
/// </summary>
public sealed class CollectorTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    internal static Task<EepromCollectData> Run(AbstractCollector collector, List<ProcessState> states)
    {
        var done = new TaskCompletionSource<EepromCollectData>(TaskCreationOptions.RunContinuationsAsynchronously);
        collector.RecoverCompleted += (s, e) => done.TrySetResult(e.CollectData);
        collector.ProcessStateChanged += (s, e) =>
        {
            states.Add(e.State);
            if (e.State != ProcessState.Start) done.TrySetException(e.Exception ?? new Exception(e.State.ToString()));
        };
        collector.Start();
        return done.Task;
    }

    [Fact]
    public async Task ProductCollectorWritesEachUnitFrameAtItsSlot()
    {
        using var link = new UnitLink();
        var states = new List<ProcessState>();
        var run = Run(link.Collector(CollectMode.Headless), states);

        // Product command to 0x7777: count 1, frame command 0x60, start 1.
        Assert.Equal(new byte[] { 5, 1, 0x77, 0x77, 0x60, 1, 0xB0 }, link.Read(7));
        // One outdoor unit (the center frame) and indoor units 1 and 2, sent again and again.
        var frames = new List<byte[]>();
        for (var i = 0; !run.IsCompleted && i < 40; i++)
        {
            frames = [
                link.Send(0x60, (2, [1, 0x00, 0x00, 1, 1, 2]), (20, "OUT-MODEL"u8.ToArray())),
                link.Send(0x60, (2, [1, 0x08, 0x00, 0, 1, 2]), (12, [1]), (20, "IN-1"u8.ToArray())),
                link.Send(0x60, (2, [1, 0x08, 0x00, 0, 1, 2]), (12, [2]), (20, "IN-2"u8.ToArray()))];
            await Task.WhenAny(run, Task.Delay(300));
        }
        var path = Path.Combine(_dir, "Product.info");
        (await run).Write(path, null!, null);

        var info = InfoFile.Read(path).ToArray();
        Assert.Equal(frames[0][2..], info[..125]);
        Assert.Equal(frames[1][2..], info[(4 * 128)..(4 * 128 + 125)]);
        Assert.Equal(frames[2][2..], info[(5 * 128)..]);
        Assert.Equal([ProcessState.Start], states);

        // What Parameter.SetProductInformation reads from it: the product items of the shipped
        // file (unit 1 of each section), analysed on the bytes as it loads them.
        var commands = new CommandManager();
        commands.Load();
        var analyzer = new EnhancedProtocolAnalyzer(commands, new DefaultsEntity(), new SystemUnitEntity(), new UnitStatusEntity(), null)
        {
            DrawingBuffer = new DrawingBuffer(FileType.DD5, CommunicationFormat.ToProcessorBoard),
            EepromRecovering = true,
        };
        analyzer.DrawingBuffer.Accumulate(new FrameBuffer(DateTime.Now, info), true);
        var items = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Data/Multi/Product.xml")).Descendants("IndicationEntity")
            .SelectMany(e => e.Descendants("IndicationItem").Select(i => (Unit: (string)e.Element("Section")! + (string)i.Element("Title")!, Item: i)))
            .ToDictionary(x => x.Unit, x => x.Item);
        string Text(string key) => analyzer.Analyze((string)items[key].Element("Address")!, (string)items[key].Element("Type")!)[0].ToString()!;
        Assert.Equal(["1", "OUT-MODEL", "1", "IN-1"], new[] { Text("OutdoorUnitAddress"), Text("OutdoorModelName"), Text("IndoorUnitAddress"), Text("IndoorModelName") });
    }

    [Theory]
    [InlineData(CollectMode.Eeprom, ProcessState.Timeout)]
    [InlineData(CollectMode.HighSpeed, ProcessState.Error)]
    [InlineData(CollectMode.Headless, ProcessState.Timeout)]
    [InlineData(CollectMode.Signal, ProcessState.Unsupported)]
    public async Task UnitThatStopsAnsweringEndsInTheStateItsCallerCloses(CollectMode mode, ProcessState end)
    {
        using var link = new UnitLink();
        var states = new List<ProcessState>();
        var collector = link.Collector(mode);
        collector.ReceiverTimeout = 3000;
        var run = Run(collector, states);
        await Task.Run(() => link.SendCyclesUntilRequest(run));

        var error = await Assert.ThrowsAnyAsync<Exception>(() => run);
        Assert.Equal([ProcessState.Start, end], states);
        // The high-speed receiver times out on its own 10 s limit, with a TimeoutException.
        Assert.Equal(end == ProcessState.Error, error is TimeoutException);
    }

    [Theory]
    [InlineData(CollectMode.Eeprom, ProcessState.Cancel)]
    [InlineData(CollectMode.Signal, ProcessState.Completed)]
    public async Task StoppedCollectorEndsInTheStateItsCallerCloses(CollectMode mode, ProcessState end)
    {
        using var link = new UnitLink();
        var states = new List<ProcessState>();
        var collector = link.Collector(mode);
        var run = Run(collector, states);
        // Stopped once running: a run clears an earlier stop when it starts.
        for (var i = 0; i < 100 && !states.Contains(ProcessState.Start); i++) await Task.Delay(100);
        collector.Stop();

        await Assert.ThrowsAnyAsync<Exception>(() => run);
        Assert.Equal([ProcessState.Start, end], states);
    }
}
