// Stand-in for the Infragistics chart series: plain WPF controls that hold their items, axes,
// value paths and brushes. Nothing is drawn.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Charts;

/// <summary>How the points of a series are marked.</summary>
public enum MarkerType
{
    /// <summary>No markers.</summary>
    None,
}

/// <summary>Whether the outline of a filled series is drawn.</summary>
public enum SeriesOutlineMode
{
    /// <summary>No outline.</summary>
    Collapsed,
}

/// <summary>The shape of the badge beside a series in the legend.</summary>
public enum LegendItemBadgeShape
{
    /// <summary>A circle.</summary>
    Circle,
}

/// <summary>A series of a chart: a title, its items and a brush.</summary>
public abstract class Series : Control
{
    /// <summary>Identifies <see cref="Title"/>.</summary>
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register(nameof(Title), typeof(object), typeof(Series));

    /// <summary>Identifies <see cref="ItemsSource"/>.</summary>
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(Series));

    /// <summary>Identifies <see cref="Brush"/>.</summary>
    public static readonly DependencyProperty BrushProperty =
        DependencyProperty.Register(nameof(Brush), typeof(Brush), typeof(Series));

    /// <summary>The title shown in the legend.</summary>
    public object? Title
    {
        get => GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    /// <summary>The items the series plots.</summary>
    public IEnumerable? ItemsSource
    {
        get => (IEnumerable?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>The brush of the series.</summary>
    public Brush? Brush
    {
        get => (Brush?)GetValue(BrushProperty);
        set => SetValue(BrushProperty, value);
    }

    /// <summary>The shape of the series' badge in the legend.</summary>
    public LegendItemBadgeShape LegendItemBadgeShape { get; set; }

    /// <summary>The property of each item that holds the value plotted; null where the series plots none.</summary>
    internal virtual string? ValuePath => null;

    /// <summary>Moves the series from the numeric axis it leaves to the one it is set on.</summary>
    internal static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var series = (Series)d;
        (e.OldValue as NumericAxisBase)?.PlottedSeries.Remove(series);
        (e.NewValue as NumericAxisBase)?.PlottedSeries.Add(series);
    }
}

/// <summary>A line through the values, over a category X axis and a numeric Y axis.</summary>
public class LineSeries : Series
{
    /// <summary>Identifies <see cref="XAxis"/>.</summary>
    public static readonly DependencyProperty XAxisProperty =
        DependencyProperty.Register(nameof(XAxis), typeof(CategoryAxisBase), typeof(LineSeries), new PropertyMetadata(OnAxisChanged));

    /// <summary>Identifies <see cref="YAxis"/>.</summary>
    public static readonly DependencyProperty YAxisProperty =
        DependencyProperty.Register(nameof(YAxis), typeof(NumericYAxis), typeof(LineSeries), new PropertyMetadata(OnAxisChanged));

    /// <summary>Identifies <see cref="ValueMemberPath"/>.</summary>
    public static readonly DependencyProperty ValueMemberPathProperty =
        DependencyProperty.Register(nameof(ValueMemberPath), typeof(string), typeof(LineSeries));

    /// <summary>The category axis.</summary>
    public CategoryAxisBase? XAxis
    {
        get => (CategoryAxisBase?)GetValue(XAxisProperty);
        set => SetValue(XAxisProperty, value);
    }

    /// <summary>The value axis.</summary>
    public NumericYAxis? YAxis
    {
        get => (NumericYAxis?)GetValue(YAxisProperty);
        set => SetValue(YAxisProperty, value);
    }

    /// <summary>The property of each item that holds its value.</summary>
    public string? ValueMemberPath
    {
        get => (string?)GetValue(ValueMemberPathProperty);
        set => SetValue(ValueMemberPathProperty, value);
    }

    /// <summary>How the points are marked.</summary>
    public MarkerType MarkerType { get; set; }

    internal override string? ValuePath => ValueMemberPath;
}

/// <summary>A filled area under the values, over a category X axis and a numeric Y axis.</summary>
public class AreaSeries : Series
{
    /// <summary>Identifies <see cref="XAxis"/>.</summary>
    public static readonly DependencyProperty XAxisProperty =
        DependencyProperty.Register(nameof(XAxis), typeof(CategoryAxisBase), typeof(AreaSeries), new PropertyMetadata(OnAxisChanged));

    /// <summary>Identifies <see cref="YAxis"/>.</summary>
    public static readonly DependencyProperty YAxisProperty =
        DependencyProperty.Register(nameof(YAxis), typeof(NumericYAxis), typeof(AreaSeries), new PropertyMetadata(OnAxisChanged));

    /// <summary>Identifies <see cref="ValueMemberPath"/>.</summary>
    public static readonly DependencyProperty ValueMemberPathProperty =
        DependencyProperty.Register(nameof(ValueMemberPath), typeof(string), typeof(AreaSeries));

    /// <summary>The category axis.</summary>
    public CategoryAxisBase? XAxis
    {
        get => (CategoryAxisBase?)GetValue(XAxisProperty);
        set => SetValue(XAxisProperty, value);
    }

    /// <summary>The value axis.</summary>
    public NumericYAxis? YAxis
    {
        get => (NumericYAxis?)GetValue(YAxisProperty);
        set => SetValue(YAxisProperty, value);
    }

    /// <summary>The property of each item that holds its value.</summary>
    public string? ValueMemberPath
    {
        get => (string?)GetValue(ValueMemberPathProperty);
        set => SetValue(ValueMemberPathProperty, value);
    }

    /// <summary>How the points are marked.</summary>
    public MarkerType MarkerType { get; set; }

    /// <summary>Whether the outline of the area is drawn.</summary>
    public SeriesOutlineMode OutlineMode { get; set; }

    /// <summary>The brush of the trend line.</summary>
    public Brush? TrendLineBrush { get; set; }

    internal override string? ValuePath => ValueMemberPath;
}

/// <summary>Horizontal bars of the values, over a numeric X axis and a category Y axis.</summary>
public class BarSeries : Series
{
    /// <summary>Identifies <see cref="XAxis"/>.</summary>
    public static readonly DependencyProperty XAxisProperty =
        DependencyProperty.Register(nameof(XAxis), typeof(NumericXAxis), typeof(BarSeries), new PropertyMetadata(OnAxisChanged));

    /// <summary>Identifies <see cref="YAxis"/>.</summary>
    public static readonly DependencyProperty YAxisProperty =
        DependencyProperty.Register(nameof(YAxis), typeof(CategoryYAxis), typeof(BarSeries), new PropertyMetadata(OnAxisChanged));

    /// <summary>Identifies <see cref="ValueMemberPath"/>.</summary>
    public static readonly DependencyProperty ValueMemberPathProperty =
        DependencyProperty.Register(nameof(ValueMemberPath), typeof(string), typeof(BarSeries));

    /// <summary>The value axis.</summary>
    public NumericXAxis? XAxis
    {
        get => (NumericXAxis?)GetValue(XAxisProperty);
        set => SetValue(XAxisProperty, value);
    }

    /// <summary>The category axis.</summary>
    public CategoryYAxis? YAxis
    {
        get => (CategoryYAxis?)GetValue(YAxisProperty);
        set => SetValue(YAxisProperty, value);
    }

    /// <summary>The property of each item that holds its value.</summary>
    public string? ValueMemberPath
    {
        get => (string?)GetValue(ValueMemberPathProperty);
        set => SetValue(ValueMemberPathProperty, value);
    }

    /// <summary>How the points are marked.</summary>
    public MarkerType MarkerType { get; set; }

    /// <summary>Whether the outline of the bars is drawn.</summary>
    public SeriesOutlineMode OutlineMode { get; set; }

    /// <summary>The brush of the trend line.</summary>
    public Brush? TrendLineBrush { get; set; }

    internal override string? ValuePath => ValueMemberPath;
}

/// <summary>Horizontal bars stacked from fragments, one value of each item per fragment.</summary>
public class StackedBarSeries : Series
{
    /// <summary>Identifies <see cref="XAxis"/>.</summary>
    public static readonly DependencyProperty XAxisProperty =
        DependencyProperty.Register(nameof(XAxis), typeof(NumericXAxis), typeof(StackedBarSeries), new PropertyMetadata(OnAxisChanged));

    /// <summary>Identifies <see cref="YAxis"/>.</summary>
    public static readonly DependencyProperty YAxisProperty =
        DependencyProperty.Register(nameof(YAxis), typeof(CategoryYAxis), typeof(StackedBarSeries), new PropertyMetadata(OnAxisChanged));

    /// <summary>The value axis.</summary>
    public NumericXAxis? XAxis
    {
        get => (NumericXAxis?)GetValue(XAxisProperty);
        set => SetValue(XAxisProperty, value);
    }

    /// <summary>The category axis.</summary>
    public CategoryYAxis? YAxis
    {
        get => (CategoryYAxis?)GetValue(YAxisProperty);
        set => SetValue(YAxisProperty, value);
    }

    /// <summary>The fragments, stacked in order.</summary>
    public ObservableCollection<StackedFragmentSeries> Series { get; } = new();
}

/// <summary>One fragment of a stacked series.</summary>
public class StackedFragmentSeries
{
    /// <summary>The property of each item that holds this fragment's value.</summary>
    public string? ValueMemberPath { get; set; }

    /// <summary>The brush of the fragment.</summary>
    public Brush? Brush { get; set; }

    /// <summary>How the points are marked.</summary>
    public MarkerType MarkerType { get; set; }
}

/// <summary>A line across the chart at <see cref="Value"/> on <see cref="Axis"/>.</summary>
public class ValueOverlay : Series
{
    /// <summary>Identifies <see cref="Axis"/>.</summary>
    public static readonly DependencyProperty AxisProperty =
        DependencyProperty.Register(nameof(Axis), typeof(Axis), typeof(ValueOverlay));

    /// <summary>Identifies <see cref="Value"/>.</summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(nameof(Value), typeof(double), typeof(ValueOverlay), new PropertyMetadata(0d));

    /// <summary>The axis the value is on.</summary>
    public Axis? Axis
    {
        get => (Axis?)GetValue(AxisProperty);
        set => SetValue(AxisProperty, value);
    }

    /// <summary>Where the line crosses <see cref="Axis"/>.</summary>
    public double Value
    {
        get => (double)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    /// <summary>The thickness of the line.</summary>
    public double Thickness { get; set; } = 1;

    /// <summary>Whether the overlay is listed in the legend.</summary>
    public Visibility LegendItemVisibility { get; set; }
}
