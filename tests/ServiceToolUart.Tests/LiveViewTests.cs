using System.Text;
using System.Xml.Linq;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controler;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.File;
using ServiceToolUart.Manager;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// The WPF-free logic behind the live views: the unit values of the overview, the SW/RT text
/// screens and the check-code list.
/// The layout (LayoutManager) is not tested here: its entities carry WPF types
/// (TextAlignment, Thickness), which do not load on Linux.
/// </summary>
public class LiveViewTests
{
    static readonly ConnectableEquipmentEntity Equipment = (ConnectableEquipmentEntity)new EquipmentManager().Read().GetEquipment(EquipmentType.Indoor, 1);

    // The overview cards read each unit's status through the analyzer, by the shipped Overview items
    // (the first unit's; IndicationAdapter formats them so).
    [Fact]
    public void OverviewItemsReadTheUnitStatus()
    {
        var status = new UnitStatusEntity();
        status.SetIndoorValue(0, "Connect", 1);
        status.SetIndoorValue(0, "OperationMode", "Cooling");
        status.SetOutdoorValue(0, "ModelName", "MODEL-1");
        status.SetValue("OutdoorCount", 2);
        status.SetSystemControlValues("LineAddress", 3L);
        var commands = new CommandManager();
        commands.Load();
        var analyzer = new EnhancedProtocolAnalyzer(commands, new DefaultsEntity(), new SystemUnitEntity(), status, null) { DrawingBuffer = new DrawingBuffer(FileType.DD5, CommunicationFormat.Serial) };
        var items = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Data/Multi/Indication.xml")).Descendants("IndicationEntity")
            .Single(e => (string?)e.Element("Name") == "Overview").Descendants("IndicationItem");
        string Text(string title, string name)
        {
            var item = items.First(i => (string?)i.Element("Title") == title && (string?)i.Element("Name") == name);
            var values = analyzer.Analyze((string)item.Element("Address")!, (string)item.Element("Type")!, item.Descendants("string").Select(e => e.Value).ToList());
            return string.Format(null, CompositeFormat.Parse((string)item.Element("Format")!), values);
        }

        Assert.True(bool.Parse(Text("Indoor", "IsConnect")));
        Assert.Equal("Cooling", Text("Indoor", "OperationMode"));
        Assert.Equal("MODEL-1", Text("Outdoor", "ModelName"));
        Assert.Equal("2", Text("System", "OutdoorCount"));
        Assert.Equal("3", Text("System", "LineAddress"));
        Assert.Equal("False", Text("Outdoor", "IsFollower"));
    }

    [Fact]
    public void SwrtScreensShowTheFrameAsTheShippedTableAndDisplayDefineIt()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        // As SwrtMonitorWindowViewModel, with the equipment's files (the shipped model's group names none).
        var displays = new DisplayManager().Read(AppUtils.GetAppFilePath(Equipment.Display));
        var analyzer = new DisplayAnalyzer(FileType.SWRT, CommunicationFormat.Serial)
        {
            TableSource = new TableSourceManager().Read(AppUtils.GetAppFilePath(Equipment.Table)),
            Endian = Endian.Little,
        };
        analyzer.SetConverts(displays);
        var payload = new byte[24];
        payload[8] = 0x01;                          // cell 16: power, table T401
        payload[9] = 0x02;                          // cells 18-19: mode, 8-bit table T802
        (payload[16], payload[17]) = (0x2C, 0x01);  // cells 32-35: int16 300
        (payload[18], payload[19]) = (0xCD, 0xAB);  // cells 36-39: hex 16 bit
        (payload[20], payload[21]) = (0xD2, 0x04);  // cells 40-43: 1234 in hundredths
        analyzer.DrawingBuffer.Accumulate(new FrameBuffer(new DateTime(2016, 8, 23, 14, 37, 5, 420), [5, 0, .. payload]));

        string[] Screen(DisplaySetting d)
        {
            analyzer.DisplayNo = d.No;
            var skip = false;
            return d.Format.Select(s => s.Value).Concat(d.Data.Select(s => analyzer.Analyze(s, ref skip))).ToArray();
        }

        Assert.Equal(["1=OPERATION", "2=SENSOR"], displays.Select(d => d.Title));
        Assert.Equal(["POWER", "MODE", "TIME", "ON  ", "HEAT "], Screen(displays[0]));
        var skip = false;
        Assert.Equal("14:37:05.42", analyzer.Analyze(displays[0].TimeStamp!, ref skip));
        Assert.Equal(["TEMP", "CODE", "RATE", "   300", "ABCD", " 12.34"], Screen(displays[1]));
    }

    // The shipped tables written out as a text table file, as the converter writes one, read back
    // with the same values.
    [Fact]
    public void WrittenTableFileReadsBackItsTables()
    {
        var shipped = new TableSourceManager().Read(AppUtils.GetAppFilePath(Equipment.Table)).Values;
        var dir = Directory.CreateTempSubdirectory().FullName;
        var path = Path.Combine(dir, "Table.txt");
        using (var stream = (MasterFileStream)new FileStreamFactory().GetFileStream(FileType.Text, 0, CommunicationFormat.Serial, path, FileMode.Create, FileAccess.Write))
        {
            foreach (var table in shipped) stream.Write(table);
        }

        var read = new TableSourceManager().Read(path).Values;
        Directory.Delete(dir, true);

        Assert.Equal(shipped.Select(t => (t.Bit, t.Length, Encoding.ASCII.GetString([.. t.Data]))), read.Select(t => (t.Bit, t.Length, Encoding.ASCII.GetString([.. t.Data]))));
    }

    // The multi-map the binary table stream groups tables in copies its pairs at the offset asked for.
    [Fact]
    public void MultiMapCopiesItsPairsAtTheOffsetGiven()
    {
        var map = new GenericMultiMap<int, string>();
        map.Add(1, "a");
        map.Add(2, "b");
        var array = new KeyValuePair<int, List<string>>[3];

        map.CopyTo(array, 1);

        Assert.Equal([0, 1, 2], array.Select(p => p.Key));
    }

    // A command's patterns cloned keep every value the analyzer reads, Target among them.
    [Fact]
    public void ClonedPatternEqualsItsSource()
    {
        var pattern = new PatternEntity("k") { Target = "SPL", Value = "{0}" };

        Assert.Equal(pattern, pattern.Clone());
    }

    [Fact]
    public void CheckCodeListLoadsFromTheLanguagePath()
    {
        // As CodeListWindowViewModel.Initialize.
        var path = LocalizeUtil.ConvertToLanguagePath(AppUtils.GetAppFilePath($"{Equipment.CheckCode}"));
        var list = new GenericXmlSerializer<CheckCodeCollection>().ReadObject(path);

        Assert.Equal(["", "E01", "", "P01"], list.Select(c => c.Code));
        Assert.True(list[0].HasTitle);
        Assert.Equal([3, 2], list[3].Ipdu.Columns.Select(c => c.BitCount));
        Assert.Equal([1, 2, 4], list[3].Ipdu.Items.Select(i => i.Element));
    }
}
