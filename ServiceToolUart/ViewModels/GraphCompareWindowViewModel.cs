/*
 * Builds the data behind two stacked-bar comparison graphs of indoor units, one for capacity and
 * one for TA values. Initialize reads the series orders chosen in the first graph setting item and
 * gives each a 1-based fragment slot. It then loads titles and rows from two named indication
 * entities and fills CapacityDataList and TADataList with one GraphCompareData per distinct order.
 * Each new RecordNo refreshes the temperature range and recomputes the selected rows' values
 * through Parameter.Analyzer. SetCapacitySeries and SetTASeries read selectOrder and
 * orderDictionary, so they need Initialize to have run first.
 */
namespace ServiceToolUart.ViewModels;

[global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.Data.INotifyPropertyChanged")]
[global::WinRT.WinRTExposedType(typeof(global::WinRT.ServiceToolUart_MultiVtableClasses.ServiceToolUart_ViewModels_StreamDisplayWindowViewModelWinRTTypeDetails))]
public sealed class GraphCompareWindowViewModel : global::ServiceToolUart.ViewModels.HistoryOwnedViewModel
{
    /// <summary>
    /// Capacity rows whose Order is in selectOrder; UpdateData walks only these, so unselected rows
    /// keep their initial entries untouched.
    /// </summary>
    private global::ServiceToolUart.Entity.IndicationItem[] IndoorCompareCapacity;

    private global::ServiceToolUart.Entity.IndicationItem[] IndoorCompareTA;

    /// <summary>
    /// Unit that Ranges was last loaded for; UpdateRange compares it with Parameter.TemperatureUnit
    /// to skip reloading when nothing changed.
    /// </summary>
    private global::ServiceToolUart.TemperatureUnits currentTemperatureUnit;

    /// <summary>
    /// Distinct positive orders from the first setting item's series, in first-seen order; a
    /// value's position here decides its fragment slot.
    /// </summary>
    private int[] selectOrder;

    /// <summary>
    /// Read on the first UpdateRange call and reused for every later unit change.
    /// </summary>
    private global::ServiceToolUart.Models.RangeCollection rangeCollection;

    [global::Unity.Dependency()]
    public global::ServiceToolUart.Models.IParameter Parameter
    {
        get;
        set;
    }

    /// <summary>
    /// Each read of this getter wraps Parameter.RecordNo in a new read-only property; Initialize
    /// subscribes to it once.
    /// </summary>
    public global::Reactive.Bindings.ReadOnlyReactivePropertySlim<int> RecordNo
    {
        get
        {
            return global::Reactive.Bindings.ReadOnlyReactivePropertySlim.ToReadOnlyReactivePropertySlim<int>(this.Parameter.RecordNo, 0, global::Reactive.Bindings.ReactivePropertyMode.None, null);
        }
    }

    /// <summary>
    /// Maps an order to its 1-based position in selectOrder, e.g. selectOrder {5, 2, 9} gives 5→1,
    /// 2→2, 9→3, so order 9 writes FragmentValue3.
    /// </summary>
    private global::System.Collections.Generic.Dictionary<int, int> orderDictionary = new global::System.Collections.Generic.Dictionary<int, int>();

    /// <summary>
    /// Indexed by (Order - 1) % 20 in GetBrush, so order 1 and order 21 both get "#FF0000".
    /// </summary>
    private readonly string[] DefaultColorSet = new string[20]
    {
            "#FF0000",
            "#00FF00",
            "#0000FF",
            "#FF00FF",
            "#FFFF00",
            "#00FFFF",
            "#FF8000",
            "#80FF00",
            "#FF0080",
            "#00FF80",
            "#8000FF",
            "#0080FF",
            "#800000",
            "#008000",
            "#000080",
            "#808000",
            "#800080",
            "#008080",
            "#808080",
            "#000000"
    };

    public global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Entity.GraphSettingEntity> Setting
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Entity.GraphSettingEntity>(null, global::Reactive.Bindings.ReactivePropertyMode.Default, null);


    public global::Reactive.Bindings.ReactivePropertySlim<string> Title
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<string>(null, global::Reactive.Bindings.ReactivePropertyMode.Default, null);


    public global::Reactive.Bindings.ReactivePropertySlim<string> CapacityGraphTitle
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<string>(null, global::Reactive.Bindings.ReactivePropertyMode.Default, null);


    public global::Reactive.Bindings.ReactivePropertySlim<string> TAGraphTitle
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<string>(null, global::Reactive.Bindings.ReactivePropertyMode.Default, null);


    /// <summary>
    /// Initialize points this at the same array instance as CapacityDataList.
    /// </summary>
    public global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Models.GraphCompareData[]> DummyDataList
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Models.GraphCompareData[]>(global::System.Array.Empty<global::ServiceToolUart.Models.GraphCompareData>(), global::Reactive.Bindings.ReactivePropertyMode.None, null);


    public global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Models.GraphCompareData[]> CapacityDataList
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Models.GraphCompareData[]>(global::System.Array.Empty<global::ServiceToolUart.Models.GraphCompareData>(), global::Reactive.Bindings.ReactivePropertyMode.None, null);


    public global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Models.GraphCompareData[]> TADataList
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<global::ServiceToolUart.Models.GraphCompareData[]>(global::System.Array.Empty<global::ServiceToolUart.Models.GraphCompareData>(), global::Reactive.Bindings.ReactivePropertyMode.None, null);


    public global::Reactive.Bindings.ReactivePropertySlim<global::System.Windows.Visibility> GraphVisibility
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<global::System.Windows.Visibility>(global::System.Windows.Visibility.Collapsed, global::Reactive.Bindings.ReactivePropertyMode.Default, null);


    /// <summary>
    /// Plain property with no change notification; the chart sees a new maximum only through
    /// ActualMaximumTAGraph.
    /// </summary>
    public int MaximumTAGraph
    {
        get;
        set;
    } = 100;


    public global::Reactive.Bindings.ReactivePropertySlim<int> MinimumTAGraph
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<int>(0, global::Reactive.Bindings.ReactivePropertyMode.Default, null);


    /// <summary>
    /// Span of the TA axis, maximum minus minimum: a range of -10 to 40 gives 50.
    /// </summary>
    public global::Reactive.Bindings.ReactivePropertySlim<int> ActualMaximumTAGraph
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<int>(100, global::Reactive.Bindings.ReactivePropertyMode.Default, null);


    public global::Reactive.Bindings.ReactivePropertySlim<global::System.Collections.Generic.List<global::ServiceToolUart.Models.RangeEntity>> Ranges
    {
        get;
        set;
    } = new global::Reactive.Bindings.ReactivePropertySlim<global::System.Collections.Generic.List<global::ServiceToolUart.Models.RangeEntity>>(null, global::Reactive.Bindings.ReactivePropertyMode.Default, null);


    public GraphCompareWindowViewModel()
    {
    }

    public void Initialize()
    {
        // Setting.Value must hold at least one item before this runs. Zero and negative orders are
        // dropped and Distinct keeps first occurrences, so orders {3, 0, 3, 1} give {3, 1}.
        selectOrder = global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Distinct(global::System.Linq.Enumerable.Where(global::System.Linq.Enumerable.Select(Setting.Value.Items[0].Series, (global::ServiceToolUart.Entity.SeriesSetting x) => x.Order), (int x) => x > 0)));
        // The Select overload's index is zero-based, hence the +1.
        orderDictionary = global::System.Linq.Enumerable.ToDictionary(global::System.Linq.Enumerable.Select(selectOrder, (int x, int i) => (x, i + 1)), ((int Order, int OrderNo) n) => n.Order, ((int Order, int OrderNo) n) => n.OrderNo);
        // On this first call rangeCollection is null, so the range file is read and the default TA
        // range applied.
        UpdateRange();
        global::System.Collections.Generic.List<global::ServiceToolUart.Entity.IndicationItem> capacityItems = Parameter.Indications.GetEntityByName("GraphIndoorCompareCapacity").Items;
        global::System.Collections.Generic.List<global::ServiceToolUart.Entity.IndicationItem> taItems = Parameter.Indications.GetEntityByName("GraphIndoorCompareTA").Items;
        // The item with RowIndex 0 is the header; its Name builds the localization key, and a null
        // result becomes an empty title.
        CapacityGraphTitle.Value = global::ServiceToolUart.L10n.Localize("GraphIndoorCompare_" + global::System.Linq.Enumerable.FirstOrDefault(capacityItems, (global::ServiceToolUart.Entity.IndicationItem x) => x.RowIndex == 0).Name) ?? string.Empty;
        TAGraphTitle.Value = global::ServiceToolUart.L10n.Localize("GraphIndoorCompare_" + global::System.Linq.Enumerable.FirstOrDefault(taItems, (global::ServiceToolUart.Entity.IndicationItem x) => x.RowIndex == 0).Name) ?? string.Empty;
        // Every data row gets an initial entry, including rows whose order is not selected.
        global::ServiceToolUart.Entity.IndicationItem[] capacityRows = global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Where(capacityItems, (global::ServiceToolUart.Entity.IndicationItem x) => x.RowIndex > 0));
        global::ServiceToolUart.Entity.IndicationItem[] taRows = global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Where(taItems, (global::ServiceToolUart.Entity.IndicationItem x) => x.RowIndex > 0));
        IndoorCompareCapacity = global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Where(capacityRows, (global::ServiceToolUart.Entity.IndicationItem x) => global::System.Linq.Enumerable.Contains(selectOrder, x.Order)));
        IndoorCompareTA = global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Where(taRows, (global::ServiceToolUart.Entity.IndicationItem x) => global::System.Linq.Enumerable.Contains(selectOrder, x.Order)));
        CapacityDataList.Value = SetInitialData(capacityRows);
        TADataList.Value = SetInitialData(taRows);
        DummyDataList.Value = CapacityDataList.Value;
        UpdateDataList();
        // Refreshes range and values for each record number of zero or more; the subscription is
        // disposed with the base CompositeDisposable.
        global::Reactive.Bindings.Extensions.IDisposableExtensions.AddTo(global::System.ObservableExtensions.Subscribe(RecordNo, delegate (int no)
        {
            if (no >= 0)
            {
                UpdateRange();
                UpdateDataList();
            }
        }), base.CompositeDisposable);
        // The graph is shown only after both data lists are filled.
        GraphVisibility.Value = global::System.Windows.Visibility.Visible;
    }

    public void SetCapacitySeries(global::Infragistics.Controls.Charts.StackedBarSeries series)
    {
        // Runs synchronously on the UI thread because the chart's series collection belongs to it.
        global::System.Windows.Application.Current.Dispatcher.Invoke(delegate
        {
            global::ServiceToolUart.Extensions.EnumerableExtensions.Iterate(global::System.Linq.Enumerable.Where(CapacityDataList.Value, (global::ServiceToolUart.Models.GraphCompareData x) => global::System.Linq.Enumerable.Contains(selectOrder, x.Order)), delegate (global::ServiceToolUart.Models.GraphCompareData data)
        {
            // Every order that passes the filter has a key here, since both the filter and the
            // dictionary come from selectOrder.
            int slot = orderDictionary[data.Order];
            series.Series.Add(new global::Infragistics.Controls.Charts.StackedFragmentSeries
            {
                ValueMemberPath = $"FragmentValue{slot}",
                Brush = GetBrush((data.Order - 1) % 20),
                MarkerType = global::Infragistics.Controls.Charts.MarkerType.None
            });
        });
        });
    }

    public void SetTASeries(global::Infragistics.Controls.Charts.StackedBarSeries series)
    {
        global::System.Windows.Application.Current.Dispatcher.Invoke(delegate
        {
            global::ServiceToolUart.Extensions.EnumerableExtensions.Iterate(global::System.Linq.Enumerable.Where(TADataList.Value, (global::ServiceToolUart.Models.GraphCompareData x) => global::System.Linq.Enumerable.Contains(selectOrder, x.Order)), delegate (global::ServiceToolUart.Models.GraphCompareData data)
        {
            // Uses the same slot and color mapping as SetCapacitySeries, so an order has the same
            // fragment and color in both charts.
            int slot = orderDictionary[data.Order];
            series.Series.Add(new global::Infragistics.Controls.Charts.StackedFragmentSeries
            {
                ValueMemberPath = $"FragmentValue{slot}",
                Brush = GetBrush((data.Order - 1) % 20),
                MarkerType = global::Infragistics.Controls.Charts.MarkerType.None
            });
        });
        });
    }

    /// <summary>
    /// Reloads Ranges only on the first call or after the temperature unit changes; otherwise it
    /// returns without touching the TA axis.
    /// </summary>
    public void UpdateRange()
    {
        if (rangeCollection == null)
        {
            rangeCollection = new global::ServiceToolUart.Models.RangeCollection().Read();
        }
        else if (Parameter.TemperatureUnit == currentTemperatureUnit)
        {
            return;
        }
        currentTemperatureUnit = Parameter.TemperatureUnit;
        global::System.Collections.Generic.IEnumerable<global::ServiceToolUart.Models.RangeEntity> temperatureCollection = rangeCollection.GetTemperatureCollection("GraphCompareWindow", currentTemperatureUnit);
        Ranges.Value = (global::System.Collections.Generic.List<global::ServiceToolUart.Models.RangeEntity>)temperatureCollection;
        // A default entry sets the TA axis; with none, the current axis values stay.
        global::ServiceToolUart.Models.RangeEntity rangeEntity = global::System.Linq.Enumerable.FirstOrDefault(temperatureCollection, (global::ServiceToolUart.Models.RangeEntity x) => x.IsDefault);
        if (rangeEntity != null)
        {
            ChangeTARange(rangeEntity.Maximum, rangeEntity.Minimum);
        }
    }

    /// <summary>
    /// Stores the maximum only; ActualMaximumTAGraph is recomputed later by ChangeTAMinimum or
    /// ChangeTARange.
    /// </summary>
    public void ChangeTAMaximum(int maximum)
    {
        MaximumTAGraph = maximum;
    }

    /// <summary>
    /// Recomputes the span, then reruns the TA update so each row's FragmentLow takes the new
    /// minimum.
    /// </summary>
    public void ChangeTAMinimum(int minimum)
    {
        MinimumTAGraph.Value = minimum;
        ActualMaximumTAGraph.Value = MaximumTAGraph - MinimumTAGraph.Value;
        if (TADataList.Value != null)
        {
            try
            {
                UpdateData(IndoorCompareTA, TADataList.Value, MinimumTAGraph.Value);
            }
            catch (global::System.Exception ex)
            {
                // Update errors are shown as a message instead of being thrown to the caller.
                global::ServiceToolUart.Extensions.LivetViewModelExtensions.RaiseExceptionMessage(this, ex, "InformationMessage", true);
            }
        }
    }

    private void UpdateDataList()
    {
        // Values are only computed when at least one indoor unit is reported.
        if (Parameter.UnitStatus.IndoorCount >= 1)
        {
            try
            {
                // Capacity rows keep the default minimum of 0 as FragmentLow.
                UpdateData(IndoorCompareCapacity, CapacityDataList.Value);
                UpdateData(IndoorCompareTA, TADataList.Value, MinimumTAGraph.Value);
            }
            catch (global::System.Exception ex)
            {
                global::ServiceToolUart.Extensions.LivetViewModelExtensions.RaiseExceptionMessage(this, ex, "InformationMessage", true);
            }
        }
    }

    /// <summary>
    /// Keeps one entry per distinct Order among column-0 items, ignoring later items with the same
    /// Order, and sorts by Row parsed as an integer, so a non-numeric Row throws FormatException.
    /// </summary>
    private global::ServiceToolUart.Models.GraphCompareData[] SetInitialData(global::ServiceToolUart.Entity.IndicationItem[] items)
    {
        global::System.Collections.Generic.List<global::ServiceToolUart.Models.GraphCompareData> dataList = new global::System.Collections.Generic.List<global::ServiceToolUart.Models.GraphCompareData>();
        global::ServiceToolUart.Extensions.EnumerableExtensions.Iterate(global::System.Linq.Enumerable.Where(items, (global::ServiceToolUart.Entity.IndicationItem x) => x.ColumnIndex == 0), delegate (global::ServiceToolUart.Entity.IndicationItem x)
        {
            global::ServiceToolUart.Models.GraphCompareData graphCompareData = global::System.Linq.Enumerable.FirstOrDefault(dataList, (global::ServiceToolUart.Models.GraphCompareData d) => d.Order == x.Order);
            if (graphCompareData == null)
            {
                graphCompareData = new global::ServiceToolUart.Models.GraphCompareData
                {
                    Column = x.Column,
                    Row = x.Row,
                    Order = x.Order,
                    Format = x.Format
                };
                dataList.Add(graphCompareData);
            }
        });
        return global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.OrderBy(dataList, (global::ServiceToolUart.Models.GraphCompareData x) => int.Parse(x.Row)));
    }

    /// <summary>
    /// Column-0 items copy their Title into the entry's Name; column-1 items are analyzed and set
    /// Label, FragmentLow and the graph value; other columns are ignored.
    /// </summary>
    private void UpdateData(global::ServiceToolUart.Entity.IndicationItem[] items, global::ServiceToolUart.Models.GraphCompareData[] dataCollection, double minimum = 0.0)
    {
        global::ServiceToolUart.Extensions.ArrayExtensions.Iterate(items, delegate (global::ServiceToolUart.Entity.IndicationItem x)
        {
            global::ServiceToolUart.Models.GraphCompareData graphCompareData = global::System.Linq.Enumerable.FirstOrDefault(dataCollection, (global::ServiceToolUart.Models.GraphCompareData d) => d.Order == x.Order);
            if (x.ColumnIndex == 0)
            {
                graphCompareData.Name = x.Title;
                return;
            }
            if (x.ColumnIndex != 1)
            {
                return;
            }
            // Values are decoded from the current record using the item's address, type and
            // sub-parameter.
            global::System.ReadOnlySpan<object> values = Parameter.Analyzer.Analyze(x.Address, x.Type, x.SubParameter);
            // The label uses the entry's own format, while the number below is parsed from the
            // item's format.
            graphCompareData.Label = string.Format(null, graphCompareData.CompositedFormat, values);
            graphCompareData.FragmentLow = minimum;
            if (double.TryParse(string.Format(null, x.CompositedFormat, values), out var result))
            {
                // The fragment is rewritten only when the value changed or the previous value was
                // NaN.
                if (graphCompareData.GraphValue != result || double.IsNaN(graphCompareData.GraphValue))
                {
                    graphCompareData.GraphValue = result;
                    graphCompareData.SetFragmentValue(orderDictionary[x.Order], graphCompareData.GraphValue);
                }
            }
            else if (!double.IsNaN(graphCompareData.GraphValue))
            {
                graphCompareData.DataClear();
                graphCompareData.SetFragmentValue(orderDictionary[x.Order], graphCompareData.GraphValue);
            }
        });
    }

    /// <summary>
    /// Sets both ends and the span together; UpdateRange uses it to apply a default range.
    /// </summary>
    public void ChangeTARange(int maximum, int minimum)
    {
        MaximumTAGraph = maximum;
        MinimumTAGraph.Value = minimum;
        ActualMaximumTAGraph.Value = MaximumTAGraph - MinimumTAGraph.Value;
    }

    private global::System.Windows.Media.Brush GetBrush(int no)
    {
        return GetMediaBrush(DefaultColorSet[no]);
    }

    private global::System.Windows.Media.Color GetMediaColor(string htmlColor)
    {
        // A "#RRGGBB" string parses to a fully opaque color, then its channels are copied into a
        // WPF color.
        global::System.Drawing.Color color = global::System.Drawing.ColorTranslator.FromHtml(htmlColor);
        return global::System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
    }

    private global::System.Windows.Media.Brush GetMediaBrush(string htmlColor)
    {
        global::System.Windows.Media.Color mediaColor = GetMediaColor(htmlColor);
        return new global::System.Windows.Media.SolidColorBrush(mediaColor);
    }
}
