using System.Xml.Linq;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.File;
using ServiceToolUart.Models;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// The graphs' logic free of WPF: the axis ranges the graph windows take from the shipped range
/// file, and the values their series read from a frame.
/// </summary>
public class GraphTests
{
    [Theory]
    [InlineData(TemperatureUnits.Celsius)]
    [InlineData(TemperatureUnits.Fahrenheit)]
    public void EachWindowHasOneDefaultRangePerTemperatureUnit(TemperatureUnits unit)
    {
        var ranges = new RangeCollection().Read();

        // GraphWindowViewModel.UpdateRangeControl takes First(IsDefault) of the selectable ranges,
        // ChangeAxis finds the chosen one again by its contents; GraphCompareWindowViewModel applies its default.
        var selectable = ranges.GetTemperatureCollection("GraphWindow", unit).Where(x => x.IsSelectable).ToArray();
        var chosen = Assert.Single(selectable, x => x.IsDefault);
        Assert.All(selectable, x => Assert.Same(x, ranges.GetTemperatureRangeEntity("GraphWindow", x.Contents, unit)));
        Assert.Single(ranges.GetTemperatureCollection("GraphCompareWindow", unit), x => x.IsDefault);
        Assert.True(chosen.Minimum < chosen.Maximum);
    }

    [Theory]
    [InlineData(PressureUnits.At)]
    [InlineData(PressureUnits.MPa)]
    [InlineData(PressureUnits.Psi)]
    [InlineData(PressureUnits.Pascal)]
    public void PressureAxisTakesAPressureRange(PressureUnits unit)
    {
        // The first range of the window with the unit wins, whatever its contents: a temperature
        // range (Pascal is their default pressure unit) must not come first.
        var range = new RangeCollection().Read().GetPressureRangeEntity("GraphWindow", unit);

        Assert.Equal("Pressure", range.Contents);
    }

    [Fact]
    public void GraphSeriesReadTheirBytesFromAFrame()
    {
        var analyzer = new EnhancedProtocolAnalyzer(new SystemUnitEntity(1, EquipmentType.Indoor), new UnitStatusEntity())
        {
            DrawingBuffer = new DrawingBuffer(FileType.DD5, CommunicationFormat.Serial),
        };
        // Pages 0 to 2, where the series' bytes are.
        foreach (var page in new[] { 0, 1, 2 })
        {
            var frame = Enumerable.Range(0, 128).Select(i => (byte)(i == 0 ? 5 : i == 1 ? page : i * 7 + page)).ToArray();
            analyzer.DrawingBuffer.Accumulate(new FrameBuffer(DateTime.Now, frame), false);
        }

        var path = Path.Combine(AppContext.BaseDirectory, "Data", "Multi", "Indication.xml");
        var series = XDocument.Load(path).Descendants("IndicationItem").Where(x => (string?)x.Element("Type") == "GraphValue").ToArray();

        Assert.NotEmpty(series);
        Assert.All(series, x =>
        {
            var address = (string)x.Element("Address")!;
            var value = analyzer.Analyze(address, "GraphValue")[0];
            Assert.Equal((long)analyzer.DrawingBuffer.Data[Convert.ToInt32(address, 16)], value);
        });
    }

    // Online, the graph window polls the recorder's view until a first frame is there: before one
    // arrives the view has nothing to draw, and reading its newest frame must not throw.
    [Fact]
    public void LiveGraphWaitsForTheFirstFrame()
    {
        var recorder = RecordControllerFactory.Create(CommunicationFormat.Serial);
        recorder.BufferPool = new BufferPool();
        var view = recorder.ViewBuffer;

        Assert.False(view.UsingReady);
        Assert.True(view.MostRecently.IsEmpty);
        Assert.Empty(view.ToList());
    }
}
