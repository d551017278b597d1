// Stand-in for the Infragistics chart axes: plain WPF controls that hold their items, range,
// interval and label settings. The actual range and interval are worked out from what the axis
// holds; nothing is drawn.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Charts;

/// <summary>An axis of a chart.</summary>
public abstract class Axis : Control
{
    /// <summary>Identifies <see cref="Label"/>.</summary>
    public static readonly DependencyProperty LabelProperty =
        DependencyProperty.Register(nameof(Label), typeof(object), typeof(Axis));

    /// <summary>The label of each step: a format such as "{XMinute}" or a <see cref="DataTemplate"/>.</summary>
    public object? Label
    {
        get => GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    /// <summary>How the labels are laid out.</summary>
    public AxisLabelSettings LabelSettings { get; set; } = new();
}

/// <summary>How the labels of an axis are laid out.</summary>
public class AxisLabelSettings
{
    /// <summary>The font size of the labels.</summary>
    public double FontSize { get; set; }

    /// <summary>The margin around each label.</summary>
    public Thickness Margin { get; set; }

    /// <summary>The padding inside each label.</summary>
    public Thickness Padding { get; set; }

    /// <summary>The room given to the labels beside the axis.</summary>
    public double Extent { get; set; }

    /// <summary>Whether the label of the first step is shown.</summary>
    public bool ShowFirstLabel { get; set; } = true;

    /// <summary>The horizontal alignment of the labels.</summary>
    public HorizontalAlignment HorizontalAlignment { get; set; }

    /// <summary>The vertical alignment of the labels.</summary>
    public VerticalAlignment VerticalAlignment { get; set; }
}

/// <summary>An axis of categories: one step per item of <see cref="ItemsSource"/>.</summary>
public abstract class CategoryAxisBase : Axis
{
    /// <summary>Identifies <see cref="ItemsSource"/>.</summary>
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(CategoryAxisBase));

    /// <summary>Identifies <see cref="Interval"/>.</summary>
    public static readonly DependencyProperty IntervalProperty =
        DependencyProperty.Register(nameof(Interval), typeof(double), typeof(CategoryAxisBase), new PropertyMetadata(double.NaN));

    /// <summary>The categories.</summary>
    public IEnumerable? ItemsSource
    {
        get => (IEnumerable?)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>The number of categories in <see cref="ItemsSource"/>.</summary>
    public int ItemsCount => ItemsSource switch
    {
        null => 0,
        ICollection collection => collection.Count,
        var items => items.Cast<object?>().Count(),
    };

    /// <summary>The categories per label; NaN (the default) or a value below 1 leaves it to the axis.</summary>
    public double Interval
    {
        get => (double)GetValue(IntervalProperty);
        set => SetValue(IntervalProperty, value);
    }

    /// <summary>The interval in use: <see cref="Interval"/> where it is 1 or more, else every category (1).</summary>
    public double ActualInterval => Interval >= 1 ? Interval : 1;
}

/// <summary>A horizontal axis of categories.</summary>
public class CategoryXAxis : CategoryAxisBase
{
    /// <summary>The brush of the tick marks.</summary>
    public Brush TickStroke { get; } = Brushes.Black;

    /// <summary>The length of the tick marks.</summary>
    public double TickLength { get; set; }
}

/// <summary>A vertical axis of categories.</summary>
public class CategoryYAxis : CategoryAxisBase
{
}

/// <summary>An axis of numbers between a minimum and a maximum.</summary>
public abstract class NumericAxisBase : Axis
{
    /// <summary>Identifies <see cref="MaximumValue"/>.</summary>
    public static readonly DependencyProperty MaximumValueProperty =
        DependencyProperty.Register(nameof(MaximumValue), typeof(double), typeof(NumericAxisBase), new PropertyMetadata(double.NaN));

    /// <summary>Identifies <see cref="MinimumValue"/>.</summary>
    public static readonly DependencyProperty MinimumValueProperty =
        DependencyProperty.Register(nameof(MinimumValue), typeof(double), typeof(NumericAxisBase), new PropertyMetadata(double.NaN));

    /// <summary>Identifies <see cref="Interval"/>.</summary>
    public static readonly DependencyProperty IntervalProperty =
        DependencyProperty.Register(nameof(Interval), typeof(double), typeof(NumericAxisBase), new PropertyMetadata(double.NaN));

    /// <summary>The series plotted along this axis, whose values give the range when none is set.</summary>
    internal readonly List<Series> PlottedSeries = new();

    /// <summary>The top of the range; NaN (the default) takes it from the data.</summary>
    public double MaximumValue
    {
        get => (double)GetValue(MaximumValueProperty);
        set => SetValue(MaximumValueProperty, value);
    }

    /// <summary>The bottom of the range; NaN (the default) takes it from the data.</summary>
    public double MinimumValue
    {
        get => (double)GetValue(MinimumValueProperty);
        set => SetValue(MinimumValueProperty, value);
    }

    /// <summary>The distance between two labels; NaN (the default) leaves it to the axis.</summary>
    public double Interval
    {
        get => (double)GetValue(IntervalProperty);
        set => SetValue(IntervalProperty, value);
    }

    /// <summary>The top of the range in use: <see cref="MaximumValue"/>, else the largest value plotted (0 with no data).</summary>
    public double ActualMaximumValue => double.IsNaN(MaximumValue) ? PlottedValues().DefaultIfEmpty(0).Max() : MaximumValue;

    /// <summary>The bottom of the range in use: <see cref="MinimumValue"/>, else the smallest value plotted (0 with no data).</summary>
    public double ActualMinimumValue => double.IsNaN(MinimumValue) ? PlottedValues().DefaultIfEmpty(0).Min() : MinimumValue;

    /// <summary>The numeric values that the plotted series read from their items through their value paths.</summary>
    private IEnumerable<double> PlottedValues()
    {
        foreach (var series in PlottedSeries)
        {
            if (series.ItemsSource is null || string.IsNullOrEmpty(series.ValuePath))
            {
                continue;
            }

            foreach (var item in series.ItemsSource)
            {
                var value = item?.GetType().GetProperty(series.ValuePath)?.GetValue(item);
                if (value is IConvertible number and not string && !double.IsNaN(number.ToDouble(null)))
                {
                    yield return number.ToDouble(null);
                }
            }
        }
    }
}

/// <summary>A vertical axis of numbers.</summary>
public class NumericYAxis : NumericAxisBase
{
}

/// <summary>A horizontal axis of numbers.</summary>
public class NumericXAxis : NumericAxisBase
{
}
