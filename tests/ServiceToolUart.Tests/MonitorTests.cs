using System.Diagnostics;
using System.IO.Ports;
using System.Xml.Linq;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Manager;
using ServiceToolUart.Measurement;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// The main window's live monitor (MasterWindowViewModel.Start and InitializeAnalyzer) with the
/// unit played over a socat pseudo-terminal pair. The program opens "COM&lt;n&gt;", which on Linux
/// is that name in the working folder: socat links it there.
/// </summary>
public sealed class MonitorTests : IDisposable
{
    readonly int _portNo = Random.Shared.Next(1000, 60000);
    readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    readonly string _com;
    readonly Process _socat;
    readonly SerialPort _device;
    readonly SerialSettingEntity _setting;
    readonly UartController _controller;
    readonly AbstractScrutineer _scrutineer;

    public MonitorTests()
    {
        _com = Path.GetFullPath($"COM{_portNo}");
        var device = Path.Combine(_dir, "device");
        _socat = Process.Start("socat", $"pty,raw,echo=0,link={_com} pty,raw,echo=0,link={device}");
        Wait(() => System.IO.File.Exists(_com) && System.IO.File.Exists(device));
        _device = new SerialPort(device) { ReadTimeout = 5000 };
        _device.Open();

        // As MasterWindowViewModel.Start.
        _setting = new SerialSettingEntity { PortNo = _portNo, CommunicationFormat = CommunicationFormat.Serial, ReadTimeout = 100 };
        var queue = new QueuingBuffer();
        _controller = new UartController(_setting) { ReceivedDataQueue = queue.ReceivedData, SendDataQueue = queue.SendData };
        _controller.Start();
        _scrutineer = new ScrutineerFactory().GetScrutineer(_setting.CommunicationFormat, _setting.ScrutineerCapacity);
        _scrutineer.Queue = _controller.ReceivedDataQueue;
        _scrutineer.RecordEntity = new RecordEntity(FileType.NoRecord, SystemType.Multi, Cycle.Second_1);
        _scrutineer.SerialSetting = _setting;
        _scrutineer.Start();
    }

    public void Dispose()
    {
        _scrutineer.Stop();
        _controller.Stop();
        _controller.Dispose();
        _device.Dispose();
        _socat.Kill();
        _socat.WaitForExit();
        System.IO.File.Delete(_com);
        Directory.Delete(_dir, true);
    }

    static void Wait(Func<bool> condition)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// A serial frame: two STX, the command bytes (upper, lower = page), the payload, the check
    /// code that makes the 127 bytes sum to 0, ETX. <paramref name="extra"/> lengthens the payload.
    /// </summary>
    static byte[] Frame(int page, Action<byte[]> payload, int extra = 0)
    {
        var body = new byte[127 + extra];
        body[1] = (byte)page;
        var data = new byte[124 + extra];
        payload(data);
        data.CopyTo(body, 2);
        body[^1] = (byte)(-body[..^1].Sum(b => b));
        return [0xF8, 0xF8, .. body, 0x0A];
    }

    static readonly Dictionary<string, object> Expected = new()
    {
        ["OutdoorCount"] = 2L, ["IndoorCount"] = 1L, ["IsFollower"] = 1L, ["IsRenewal"] = 0L,
        ["SystemComment"] = "Heating", ["StartPriority"] = 1L, ["CommunicationProtocol"] = 1L,
        ["HighPressureRelease"] = "ON", ["DischangeTempRelease"] = "ON", ["INVCurrentRelease"] = "OFF",
        ["HeatsinkOverheatRelease"] = "ON", ["Coolstop_ambienttemplow"] = "ON", ["Connect"] = 1L,
        ["HasCompressor2"] = "True", ["DefrostGroup"] = 2L, ["OperationMode"] = "Heating", ["IdentificationNo"] = 3L,
        ["Horsepower"] = 0L, ["Compressor1"] = 18L, ["Compressor2"] = 0L, ["CheckCode"] = "---", ["NoticeCode"] = "---",
        ["Drive"] = 1L, ["IsNewLeakDetectorModel"] = 0L, ["RunningMode"] = "Cool", ["Type"] = 9L, ["ModelType"] = 0L,
        ["ModelImage"] = 0L, ["UnknownModel"] = "", ["Required"] = 0L, ["PmvAngle"] = 0L,
        ["Connected"] = 1L, ["LineAddress"] = 3L, ["OutdoorTotalHP"] = 24L, ["IndoorTotalHP"] = 20L,
    };

    [Fact]
    public void FramesFromTheUnitGiveTheStatusValuesTheyCarry()
    {
        var recorder = RecordControllerFactory.Create(_setting.CommunicationFormat);
        recorder.BufferPool = _scrutineer.BufferPool;
        var equipment = (ConnectableEquipmentEntity)new EquipmentManager().Read().GetEquipment(EquipmentType.Indoor, 1)!;
        var keyValues = new KeyValueManager();
        keyValues.Load(AppUtils.GetAppFilePath(equipment.Translate));
        var analyzer = new EnhancedProtocolAnalyzer(new SystemUnitEntity(1, EquipmentType.Indoor, true), new UnitStatusEntity())
        {
            DrawingBuffer = new DrawingBuffer(FileType.NoRecord, _setting.CommunicationFormat),
            KeyValueManager = keyValues,
        };

        // Page 0 and 1 of one cycle; the nibble addresses of the indication file are 2 per byte.
        _device.Write(Frame(0, d => { d[0] = 2; d[1] = 1; d[2] = 0b01; d[3] = 2; d[4] = 1; d[5] = 0x23; d[6] = 0x31; d[16] = 0b011; d[40] = 1; d[64] = 2; d[92] = 0x12; d[100] = 1; d[101] = 3; d[102] = 24; d[103] = 20; d[105] = 0b0101; d[106] = 0x10; d[110] = 0x10; }), 0, 130);
        _device.Write(Frame(1, d => { d[32] = 0x10; d[88] = 9; }), 0, 130);
        // Then a page 0 with a wrong check code and one a byte too long: both are dropped.
        var bad = Frame(0, d => d[0] = 3);
        bad[^2]++;
        _device.Write(bad, 0, bad.Length);
        _device.Write(Frame(0, d => d[0] = 3, extra: 1), 0, 131);
        Wait(() => _scrutineer.Success + _scrutineer.Failure >= 4);

        Assert.Equal(2, _scrutineer.Success);
        Assert.Equal(2, _scrutineer.Failure);
        analyzer.DrawingBuffer.Accumulate(recorder.ViewBuffer.GetFrame(0));
        var items = XDocument.Load(AppUtils.GetAppFilePath(equipment.Indication)).Descendants("IndicationEntity")
            .Single(e => (string?)e.Element("Section") == "BaseData").Descendants("IndicationItem");
        Assert.All(items, item => Assert.Equal(Expected[(string)item.Element("Name")!], analyzer.Analyze((string)item.Element("Address")!, (string)item.Element("Type")!)[0]));
        // Outdoor and indoor values of one name (OperationMode, Horsepower, the codes) expect the same.
        Assert.Equal(Expected.Count, items.Select(item => (string)item.Element("Name")!).Distinct().Count());
    }

    // With an Hws record opened, the monitor builds 638-byte Hws records; an indoor block (lower
    // command 0x08) does not fit one whole, and the monitor goes on with the next page.
    [Fact]
    public void IndoorBlockOnAnHwsRecordLeavesTheMonitorRunning()
    {
        _scrutineer.RecordEntity.FileType = FileType.Hws;

        _device.Write(Frame(0x08, d => d[0] = 7), 0, 130);
        _device.Write(Frame(0, d => d[0] = 9), 0, 130);
        Wait(() => _scrutineer.Success >= 2);

        var record = _scrutineer.BufferPool.MostRecently.Value;
        Assert.Equal((638, 9), (record.Length, (int)record[0]));
    }

    [Fact]
    public void ProductFinishCommandIsSentUntilStopped()
    {
        var equipment = (ConnectableEquipmentEntity)new EquipmentManager().Read().GetEquipment(EquipmentType.Indoor, 1)!;
        var sender = new ProductFinalyCommandSender(_controller, _scrutineer, equipment) { SerialSetting = _setting };

        sender.Start();
        var received = new byte[14];
        for (var read = 0; read < received.Length;) read += _device.Read(received, read, received.Length - read);
        sender.Stop();

        byte[] command = [0x05, 0x01, 0x77, 0x77, 0x60, 0x00, 0xB1];
        Assert.Equal(command.Concat(command), received);
        Wait(() => !sender.IsAlive);
    }

    // The port closes under the running controller while a send is queued: the failed write
    // leads to a reconnect instead of ending the program, and a later send reaches the unit.
    [Fact]
    public void PortClosedWithASendQueuedReconnects()
    {
        lock (_controller.SendDataQueue)
        {
            _controller.SendDataQueue.Enqueue([0x05, 0x01]);
            _controller.Close();
        }
        Wait(() => _controller.IsOpen);

        byte[] command = [0x05, 0x01, 0x77, 0x77, 0x60, 0x00, 0xB1];
        lock (_controller.SendDataQueue) _controller.SendDataQueue.Enqueue(command);
        var received = new byte[command.Length];
        for (var read = 0; read < received.Length;) read += _device.Read(received, read, received.Length - read);

        Assert.Equal(command, received);
    }

    [Fact]
    public void OnlyAPortThatExistsIsConnectable()
    {
        using var missing = new UartController(new SerialSetting { PortNo = _portNo + 1 });
        using var present = new UartController(new SerialSetting { PortNo = _portNo });
        _controller.Stop();

        Assert.False(missing.IsConnectable);
        Assert.True(present.IsConnectable);
    }
}
