using System.Diagnostics;
using System.IO.Ports;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Measurement;

namespace ServiceToolUart.Tests;

/// <summary>
/// A socat pty pair: the program's UartController and serial scrutineer at one end (port "COMn",
/// a link in the working directory), the unit played by the test at the other.
/// </summary>
sealed class UnitLink : IDisposable
{
    static int _next = 9100;
    readonly Process _socat;
    readonly SerialPort _unit;
    public SerialSettingEntity Setting { get; }
    public UartController Uart { get; }
    public AbstractScrutineer Scrutineer { get; }

    public UnitLink()
    {
        var no = Interlocked.Increment(ref _next);
        var port = Path.GetFullPath("COM" + no);
        System.IO.File.Delete(port);
        System.IO.File.Delete(port + "u");
        _socat = Process.Start("socat", $"pty,raw,echo=0,link={port} pty,raw,echo=0,link={port}u")!;
        for (var i = 0; i < 100 && !(System.IO.File.Exists(port) && System.IO.File.Exists(port + "u")); i++) Thread.Sleep(50);
        Setting = new SerialSettingEntity { PortNo = no, CommunicationFormat = CommunicationFormat.Serial, ReadTimeout = 50, ReadQueueLimit = 0 };
        Uart = new UartController(Setting) { ReceivedDataQueue = new(), SendDataQueue = new() };
        Uart.Start();
        Scrutineer = new ScrutineerFactory().GetScrutineer(CommunicationFormat.Serial, 0);
        Scrutineer.Queue = Uart.ReceivedDataQueue;
        Scrutineer.SerialSetting = Setting;
        Scrutineer.RecordEntity = new RecordEntity();
        Scrutineer.Start();
        _unit = new SerialPort(port + "u") { ReadTimeout = 15000 };
        _unit.Open();
    }

    /// <summary>A collector of the mode from CollectorFactory on this link.</summary>
    public AbstractCollector Collector(CollectMode mode, ConnectableEquipmentEntity? equipment = null)
    {
        var collector = CollectorFactory.Create(mode, Uart, Scrutineer, equipment ?? new ConnectableEquipmentEntity());
        collector.SerialSetting = Setting;
        return collector;
    }

    public bool HasRequest => _unit.BytesToRead > 0;

    /// <summary>Sends a 127-byte frame: command 0, lower command, the payload from byte 2, checksum last.</summary>
    public byte[] Send(byte command, params (int Index, byte[] Bytes)[] parts)
    {
        var value = new byte[127];
        value[1] = command;
        foreach (var (index, bytes) in parts) bytes.CopyTo(value, index);
        value[126] = (byte)(256 - value[..126].Sum(b => b) % 256);
        _unit.Write([0xF8, 0xF8, .. value, 0x0A], 0, 130);
        return value;
    }

    /// <summary>
    /// Sends cycle frames 0 and 1 in turn until a request arrives or the collector's run has
    /// ended; returns those sent. Bytes 78-79 are 0xFF, as no high-speed block is numbered so (its
    /// receiver checks only those bytes).
    /// </summary>
    public List<byte[]> SendCyclesUntilRequest(Task run)
    {
        var sent = new List<byte[]>();
        for (var i = 0; !HasRequest && !run.IsCompleted; i++)
        {
            sent.Add(Send((byte)(i % 2), (2, [(byte)i, 0x5A]), (78, [0xFF, 0xFF])));
            Thread.Sleep(150);
        }
        return sent;
    }

    public byte[] Read(int count)
    {
        var bytes = new byte[count];
        for (var n = 0; n < count;) n += _unit.Read(bytes, n, count - n);
        return bytes;
    }

    public void Dispose()
    {
        Scrutineer.Stop();
        Uart.Stop();
        _unit.Close();
        _socat.Kill();
    }
}
