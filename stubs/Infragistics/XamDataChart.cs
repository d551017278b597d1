// Stand-in for the Infragistics data chart: a plain WPF control that holds its axes, series,
// legend and interaction settings. It draws nothing of its own.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Infragistics.Controls.Charts;

/// <summary>A chart: axes, the series drawn against them and a legend.</summary>
public class XamDataChart : Control
{
    /// <summary>Identifies <see cref="Legend"/>.</summary>
    public static readonly DependencyProperty LegendProperty =
        DependencyProperty.Register(nameof(Legend), typeof(Legend), typeof(XamDataChart));

    /// <summary>A chart whose axes and series are its logical children, so they take its DataContext.</summary>
    public XamDataChart()
    {
        Axes.CollectionChanged += OnChildrenChanged;
        Series.CollectionChanged += OnChildrenChanged;
    }

    /// <summary>The axes of the chart.</summary>
    public ObservableCollection<Axis> Axes { get; } = new();

    /// <summary>The series of the chart, drawn in order.</summary>
    public SeriesCollection Series { get; } = new();

    /// <summary>The legend that lists the series. It is not a child of the chart, so the caller places it.</summary>
    public Legend? Legend
    {
        get => (Legend?)GetValue(LegendProperty);
        set => SetValue(LegendProperty, value);
    }

    /// <summary>What a drag on the chart does.</summary>
    public InteractionState DefaultInteraction { get; set; }

    /// <summary>The keys held with a drag to use <see cref="DefaultInteraction"/>.</summary>
    public ModifierKeys DragModifier { get; set; }

    /// <summary>Whether the chart zooms along its horizontal axis.</summary>
    public bool IsHorizontalZoomEnabled { get; set; }

    /// <summary>Whether the chart zooms along its vertical axis.</summary>
    public bool IsVerticalZoomEnabled { get; set; }

    /// <inheritdoc />
    protected override IEnumerator LogicalChildren => Axes.Cast<object>().Concat(Series).GetEnumerator();

    private void OnChildrenChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (FrameworkElement child in e.OldItems ?? Array.Empty<object>())
        {
            RemoveLogicalChild(child);
        }
        foreach (FrameworkElement child in e.NewItems ?? Array.Empty<object>())
        {
            AddLogicalChild(child);
        }
    }
}

/// <summary>The series of a chart.</summary>
public class SeriesCollection : ObservableCollection<Series>
{
    /// <summary>Adds each of <paramref name="series"/> in order.</summary>
    public void AddRange(IEnumerable<Series> series)
    {
        foreach (var item in series)
        {
            Add(item);
        }
    }
}
