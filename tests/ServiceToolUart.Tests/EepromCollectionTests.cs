using ServiceToolUart.Common.Models;
using ServiceToolUart.Controller;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// Full EEPROM runs over pty pairs. Each receiver polls once per block (500 ms standard, 300 ms
/// high-speed), so a run takes about 260 s and 310 s even with every answer sent at once: the two
/// run side by side, in a class of their own so that the other tests run beside them.
/// </summary>
public sealed class EepromCollectionTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// Plays an EEPROM: answers each block request (length bytes, block number from its data)
    /// at once, after the cycle frames; returns the cycle frames sent and the requests seen.
    /// </summary>
    static (List<byte[]> Cycles, List<int> Blocks) PlayEeprom(UnitLink link, Task run, byte[] eeprom, bool highSpeed)
    {
        var cycles = link.SendCyclesUntilRequest(run);
        var blocks = new List<int>();
        for (var i = 0; i < (highSpeed ? 1024 : 512); i++)
        {
            var request = link.Read(highSpeed ? 8 : 37);
            if (highSpeed)
            {
                // Start address low byte, high byte: answered with 32 bytes from there.
                var address = request[5] * 256 + request[4];
                blocks.Add(address / 32);
                link.Send(0x92, (78, request[4..6]), (80, eeprom[address..(address + 32)]));
            }
            else
            {
                var block = request[4] * 256 + request[5];
                blocks.Add(block);
                link.Send(0x92, (2, eeprom[(block * 64)..(block * 64 + 64)]), (66, request[4..6]));
            }
        }
        return (cycles, blocks);
    }

    [Fact]
    public async Task EepromCollectorsReadEveryBlockAndTheFileGivesItBack()
    {
        var eeprom = new byte[32768];
        new Random(7).NextBytes(eeprom);
        using var standard = new UnitLink();
        using var highSpeed = new UnitLink();

        async Task Collect(UnitLink link, CollectMode mode)
        {
            var states = new List<ProcessState>();
            var run = CollectorTests.Run(link.Collector(mode), states);
            var (cycles, blocks) = await Task.Run(() => PlayEeprom(link, run, eeprom, mode == CollectMode.HighSpeed));
            var data = await run;

            Assert.Equal(Enumerable.Range(0, blocks.Count), blocks);
            Assert.Equal(eeprom, data.Data);
            Assert.Equal([0, 1], data.Cycles.Select(f => (int)f.LowerCommand));
            Assert.All(data.Cycles, f => Assert.Contains(cycles, c => c.SequenceEqual(f.Value.ToArray())));
            if (mode == CollectMode.HighSpeed)
            {
                // The reboot command to 0x7778 follows the last block.
                Assert.Equal(new byte[] { 0x23, 0x1F, 0x78, 0x77 }, link.Read(37)[..4]);
            }

            var path = Path.Combine(_dir, mode + ".eep");
            data.Write(path, null!, null);
            Assert.Equal(eeprom, new ZipFile().ExtractDump(path));
            Assert.Equal(data.Cycles.Select(f => (f.Time, f.Value.ToArray())), new ZipFile().ExtractCycles(path, null!).Select(f => (f.Time, f.Value.ToArray())));
            Assert.Equal([ProcessState.Start], states);
        }

        await Task.WhenAll(Collect(standard, CollectMode.Eeprom), Collect(highSpeed, CollectMode.HighSpeed));
    }
}
