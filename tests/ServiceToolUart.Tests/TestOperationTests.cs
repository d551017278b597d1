using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Xml.Linq;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Manager;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// Test operation (the view model's button path, WPF-free part): CommissioningEngine builds from the
/// shipped commissioning file, CommandTransfer queues, the UartController writes to the device.
/// </summary>
public sealed class TestOperationTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    readonly Process _socat;
    readonly string _port;
    readonly Queue<byte[]> _queue = new();
    readonly UartController _uart;
    readonly SerialPort _device;
    readonly CommissioningEngine _engine = new((ConnectableEquipmentEntity)new EquipmentManager().Read().GetEquipment(EquipmentType.Indoor, 1)!);

    public TestOperationTests()
    {
        // The controller names its port COM<n>; on Linux that is a path relative to the working directory.
        var no = Random.Shared.Next(10000, 99999);
        var port = _port = Path.Combine(Environment.CurrentDirectory, $"COM{no}");
        var device = Path.Combine(_dir, "device");
        _socat = Process.Start("socat", $"pty,raw,echo=0,link={port} pty,raw,echo=0,link={device}");
        for (var i = 0; i < 50 && !(System.IO.File.Exists(port) && System.IO.File.Exists(device)); i++) Thread.Sleep(100);
        _uart = new UartController(new SerialSetting { PortNo = no, ReadTimeout = 100 }) { ReceivedDataQueue = new(), SendDataQueue = _queue };
        _device = new SerialPort(device) { ReadTimeout = 3000 };
        try
        {
            _uart.Start();
            _device.Open();
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    public void Dispose()
    {
        _device.Dispose();
        _uart.Stop();
        _uart.Dispose();
        _socat.Kill();
        _socat.WaitForExit(3000);
        System.IO.File.Delete(_port);
        Directory.Delete(_dir, true);
    }

    // The message that the shipped file gives the command, as bytes.
    static byte[] Message(string command) => Convert.FromHexString(XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Data/Multi/Commissioning.xml"))
        .Descendants("CommissioningCommandEntity").Single(e => (string?)e.Element("Command") == command).Element("Message")!.Value);

    byte[] Receive(int count)
    {
        var buffer = new byte[count];
        for (var read = 0; read < count;) read += _device.Read(buffer, read, count - read);
        return buffer;
    }

    [Fact]
    public void ModeDriveAndUnitCommandsReachTheDeviceAsTheFileDefines()
    {
        var transfer = new CommandTransfer(_queue);

        transfer.TransferData(_engine.CreateSendData(CommissioningCommand.CoolingMode));
        transfer.TransferData(_engine.CreateSendData(CommissioningCommand.PowerONDrive));
        transfer.TransferData(_engine.CreateSendData(2, CommissioningButtonAction.Test, CommissioningMode.Heat));

        // Each frame: the file's message, then a check byte making the bytes after the first sum to 0.
        byte[][] expected = [Message("AllCool"), Message("AllOn"), [.. Message("ModeChange"), 0x02, 0x32]];
        foreach (var message in expected)
        {
            var frame = Receive(message.Length + 1);
            Assert.Equal(message, frame[..^1]);
            Assert.Equal(0, frame.Skip(1).Sum(b => b) % 256);
        }
    }
}

/// <summary>
/// Test operation, without the port: the unit state and row texts read back.
/// </summary>
public class TestOperationDataTests
{
    // The window reads each unit's state through the analyzer, by the shipped TestOperation items:
    // the value items give the state, the display items the row's address and texts.
    [Fact]
    public void UnitStateIsReadAsTheTestOperationItemsDefine()
    {
        var status = new UnitStatusEntity();
        status.SetIndoorValue(0, "Connect", 1);
        status.SetIndoorValue(0, "RunningMode", "AutoHeat");
        status.SetIndoorValue(0, "Drive", 1);
        var commands = new CommandManager();
        commands.Load();
        var keyValues = new KeyValueManager();
        keyValues.Load(Path.Combine(AppContext.BaseDirectory, "Data/Multi/Translate.xml"));
        var analyzer = new EnhancedProtocolAnalyzer(commands, new DefaultsEntity(), new SystemUnitEntity(), status, null) { DrawingBuffer = new DrawingBuffer(FileType.DD5, CommunicationFormat.Serial), KeyValueManager = keyValues };
        var items = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Data/Multi/Indication.xml")).Descendants("IndicationItem")
            .Where(i => (string?)i.Element("Group") == "TestOperation").ToDictionary(i => (string)i.Element("Name")!);
        object Value(string name) => analyzer.Analyze((string)items[name].Element("Address")!, (string)items[name].Element("Type")!, items[name].Descendants("string").Select(e => e.Value).ToList())[0];

        Assert.Equal(CommissioningMode.Heat, (CommissioningMode)Convert.ToInt32(Value("mode")));
        Assert.Equal(Drive.On, (Drive)Convert.ToInt32(Value("drive")));
        string Text(string name) => string.Format(null, CompositeFormat.Parse((string)items[name].Element("Format")!), Value(name));
        Assert.Equal("1", Text("address"));
        Assert.Equal("AutoHeat", Text("upper"));
        Assert.Equal("ON", Text("lower"));
    }
}
