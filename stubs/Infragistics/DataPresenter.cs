// Stand-in for the Infragistics data presenter (data grid and data cards): plain WPF controls that
// hold their data source and field layouts. Nothing is drawn.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Infragistics.Windows.DataPresenter;

/// <summary>A grid of the items of <see cref="DataSource"/>, one column per field.</summary>
public class XamDataGrid : Control
{
    /// <summary>Identifies <see cref="DataSource"/>.</summary>
    public static readonly DependencyProperty DataSourceProperty =
        DependencyProperty.Register(nameof(DataSource), typeof(IEnumerable), typeof(XamDataGrid));

    /// <summary>The items shown, one per row.</summary>
    public IEnumerable? DataSource
    {
        get => (IEnumerable?)GetValue(DataSourceProperty);
        set => SetValue(DataSourceProperty, value);
    }

    /// <summary>The layouts of the fields (columns).</summary>
    public ObservableCollection<FieldLayout> FieldLayouts { get; } = new();
}

/// <summary>The items of <see cref="DataSource"/>, one card each.</summary>
public class XamDataCards : Control
{
    /// <summary>Identifies <see cref="DataSource"/>.</summary>
    public static readonly DependencyProperty DataSourceProperty =
        DependencyProperty.Register(nameof(DataSource), typeof(IEnumerable), typeof(XamDataCards));

    /// <summary>Identifies <see cref="ActiveDataItem"/>.</summary>
    public static readonly DependencyProperty ActiveDataItemProperty =
        DependencyProperty.Register(nameof(ActiveDataItem), typeof(object), typeof(XamDataCards),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    /// <summary>The items shown, one per card.</summary>
    public IEnumerable? DataSource
    {
        get => (IEnumerable?)GetValue(DataSourceProperty);
        set => SetValue(DataSourceProperty, value);
    }

    /// <summary>The item of the active (selected) card; binds two-way by default.</summary>
    public object? ActiveDataItem
    {
        get => GetValue(ActiveDataItemProperty);
        set => SetValue(ActiveDataItemProperty, value);
    }
}

/// <summary>The fields of a grid: fields and groups of fields, in order.</summary>
[ContentProperty(nameof(FieldItems))]
public class FieldLayout
{
    /// <summary>The top-level fields and field groups, in order.</summary>
    public ObservableCollection<FieldItem> FieldItems { get; } = new();

    /// <summary>Every field in column order, those inside groups included.</summary>
    public IEnumerable<Field> Fields => FieldsOf(FieldItems);

    private static IEnumerable<Field> FieldsOf(IEnumerable<FieldItem> items)
    {
        foreach (var item in items)
        {
            if (item is Field field)
            {
                yield return field;
            }
            else if (item is FieldGroup group)
            {
                foreach (var child in FieldsOf(group.Children))
                {
                    yield return child;
                }
            }
        }
    }
}

/// <summary>A field or a group of fields.</summary>
public abstract class FieldItem
{
    private object? _label;

    /// <summary>The name of the item.</summary>
    public string? Name { get; set; }

    /// <summary>The header text; the <see cref="Name"/> until one is set.</summary>
    public object? Label
    {
        get => _label ?? Name;
        set => _label = value;
    }

    /// <summary>Whether the item (with its fields) is shown.</summary>
    public Visibility Visibility { get; set; }
}

/// <summary>A column: the property <see cref="FieldItem.Name"/> of each item.</summary>
public class Field : FieldItem
{
}

/// <summary>A group of fields under one header.</summary>
[ContentProperty(nameof(Children))]
public class FieldGroup : FieldItem
{
    /// <summary>The fields and groups inside the group, in order.</summary>
    public ObservableCollection<FieldItem> Children { get; } = new();
}
