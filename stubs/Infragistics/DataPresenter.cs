// Stand-in for the Infragistics data presenter (data grid and data cards), in plain WPF: the grid is
// a DataGrid with one column per field of its field layouts, headed by the labels and shown by the
// visibility of the field and its groups; the cards are a ListBox of cards, one per item, whose
// selection is the active data item.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Infragistics.Windows.DataPresenter;

/// <summary>A grid of the items of <see cref="DataSource"/>, one column per field.</summary>
public class XamDataGrid : DataGrid
{
    /// <summary>Identifies <see cref="DataSource"/>.</summary>
    public static readonly DependencyProperty DataSourceProperty =
        DependencyProperty.Register(nameof(DataSource), typeof(IEnumerable), typeof(XamDataGrid));

    /// <summary>Shows <see cref="DataSource"/>, read-only, in the columns made from the fields.</summary>
    public XamDataGrid()
    {
        AutoGenerateColumns = false;
        IsReadOnly = true;
        SetBinding(ItemsSourceProperty, new Binding(nameof(DataSource)) { Source = this });
    }

    /// <summary>The items shown, one per row.</summary>
    public IEnumerable? DataSource
    {
        get => (IEnumerable?)GetValue(DataSourceProperty);
        set => SetValue(DataSourceProperty, value);
    }

    /// <summary>The layouts of the fields (columns).</summary>
    public ObservableCollection<FieldLayout> FieldLayouts { get; } = new();

    /// <inheritdoc />
    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);
        foreach (var layout in FieldLayouts)
        {
            AddColumns(layout.FieldItems, []);
        }
    }

    // One column per field, bound to the item's property of the field's name. Its header is the
    // labels of its groups and its own, one a line; it is hidden when it or a group is.
    private void AddColumns(IEnumerable<FieldItem> items, FieldItem[] groups)
    {
        foreach (var item in items)
        {
            if (item is FieldGroup group)
            {
                AddColumns(group.Children, [.. groups, group]);
                continue;
            }
            var column = new DataGridTextColumn { Binding = new Binding(item.Name) };
            FieldItem[] shown = [.. groups, item];
            void Show(object? sender, PropertyChangedEventArgs? e)
            {
                column.Header = string.Join("\n", shown.Select(x => x.Label));
                column.Visibility = shown.Max(x => x.Visibility);
            }
            foreach (var x in shown)
            {
                x.PropertyChanged += Show;
            }
            Show(null, null);
            Columns.Add(column);
        }
    }
}

/// <summary>The items of <see cref="DataSource"/>, one card each, in a row.</summary>
public class XamDataCards : ListBox
{
    /// <summary>Identifies <see cref="DataSource"/>.</summary>
    public static readonly DependencyProperty DataSourceProperty =
        DependencyProperty.Register(nameof(DataSource), typeof(IEnumerable), typeof(XamDataCards));

    /// <summary>Identifies <see cref="ActiveDataItem"/>.</summary>
    public static readonly DependencyProperty ActiveDataItemProperty =
        DependencyProperty.Register(nameof(ActiveDataItem), typeof(object), typeof(XamDataCards),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    /// <summary>
    /// Shows <see cref="DataSource"/> as cards that wrap, with no scroller of its own (the view
    /// places it in one) and as wide as its cards; the selected card is <see cref="ActiveDataItem"/>.
    /// </summary>
    public XamDataCards()
    {
        Template = new ControlTemplate(typeof(ListBox)) { VisualTree = new FrameworkElementFactory(typeof(ItemsPresenter)) };
        ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
        HorizontalAlignment = HorizontalAlignment.Left;
        SetBinding(ItemsSourceProperty, new Binding(nameof(DataSource)) { Source = this });
        SetBinding(SelectedItemProperty, new Binding(nameof(ActiveDataItem)) { Source = this, Mode = BindingMode.TwoWay });
    }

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

    /// <inheritdoc />
    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
        base.PrepareContainerForItemOverride(element, item);
        // The card: "name: value" for each public property of the item that holds a plain value.
        var card = new StackPanel { Margin = new Thickness(4) };
        foreach (var property in item.GetType().GetProperties())
        {
            if (property.PropertyType.IsValueType || property.PropertyType == typeof(string))
            {
                var text = new TextBlock();
                text.SetBinding(TextBlock.TextProperty, new Binding(property.Name) { Source = item, StringFormat = property.Name + ": {0}" });
                card.Children.Add(text);
            }
        }
        ((ListBoxItem)element).Content = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = card };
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
public abstract class FieldItem : INotifyPropertyChanged
{
    private object? _label;
    private Visibility _visibility;

    /// <summary>The name of the item.</summary>
    public string? Name { get; set; }

    /// <summary>The header text; the <see cref="Name"/> until one is set.</summary>
    public object? Label
    {
        get => _label ?? Name;
        set
        {
            _label = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Label)));
        }
    }

    /// <summary>Whether the item (with its fields) is shown.</summary>
    public Visibility Visibility
    {
        get => _visibility;
        set
        {
            _visibility = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Visibility)));
        }
    }

    /// <summary>Raised when <see cref="Label"/> or <see cref="Visibility"/> changes.</summary>
    public event PropertyChangedEventHandler? PropertyChanged;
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
