/*
 * Collects numeric samples into one shared point list and shows them on Infragistics charts,
 * either as a single chart holding every series or as a stack of one area chart per item. The
 * expected order of calls is SetSeries and SetSeriesColor for each item, then filling SeriesItems,
 * then CreateGraph or CreateCustomAreaGraph. After that, DrawValue appends points, and
 * UpadateGraph or ChangeRange refresh what the series and X axes read. Series find their points in
 * one of two ways: by matching each point's Name against the series Tag, or, when the same item
 * appears more than once in SeriesItems, by the point's position modulo the item count. Every
 * change to chart objects goes through the application dispatcher, so callers may run on any
 * thread.
 */
using Infragistics.Controls.Charts;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Converters;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using AreaSeries = Infragistics.Controls.Charts.AreaSeries;
using Axis = Infragistics.Controls.Charts.Axis;
using BarSeries = Infragistics.Controls.Charts.BarSeries;
using CategoryXAxis = Infragistics.Controls.Charts.CategoryXAxis;

namespace ServiceToolUart.Models
{
    public sealed class GraphDataChart : NotificationObject
    {
        public string Name { get; set; } = null!;

        public string Section { get; set; } = null!;

        public bool UseCustomAxis { get; set; }

        /// <summary>
        /// Assigned in the constructor with an empty chart; CreateGraph later replaces the value
        /// with the chart that actually holds the series and axes.
        /// </summary>
        public ReactiveProperty<XamDataChart> DataChart { get; set; } = null!;

        public ReactiveProperty<SeriesCollection> GraphSeries { get; set; } = null!;

        public ReactiveProperty<Legend> GraphLegend { get; set; } = null!;

        /// <summary>
        /// A cursor line on the X axis, orange and collapsed at first. CreateGraph binds its
        /// visibility and value to "XValueOverlayVisibility.Value" and "XValueOverlayValue.Value",
        /// which resolve against the data context the chart inherits.
        /// </summary>
        public ReactiveProperty<ValueOverlay> XValueOverlay { get; set; } = null!;

        /// <summary>
        /// A line at category 0 of the X axis, drawn with the default tick stroke.
        /// CreateCustomAreaGraph copies its settings into a new overlay for each stacked chart
        /// instead of reusing this instance.
        /// </summary>
        public ValueOverlay YLabelOverlay { get; set; } = null!;

        // CSSカラーコードで用いる色の列
        // https://developer.mozilla.org/ja/docs/Web/CSS/color_value
        readonly string[] DefaultColorSet =
        {
            "#FF0000", "#00FF00", "#0000FF", "#FF00FF", "#FFFF00", "#00FFFF", "#FF8000", "#80FF00", "#FF0080", "#00FF80",
            "#8000FF", "#0080FF", "#800000", "#008000", "#000080", "#808000", "#800080", "#008080", "#808080", "#000000",
        };

        /// <summary>
        /// Label templates in braces name a GraphData property; the X axis shows that property of
        /// each category item, and SetXAxixLabel switches between the two.
        /// </summary>
        const string _labelXmin = "{XMinute}";

        const string _labelXsec = "{XSecond}";

        /// <summary>
        /// ValueMemberPath for every series, so each series plots the Y property of GraphData.
        /// </summary>
        const string _labelY = "Y";

        /// <summary>
        /// Index into DefaultColorSet. It grows by one on each SetSeriesColor call and is reduced
        /// modulo the palette length when used.
        /// </summary>
        int ColorSetNo = 0;

        /// <summary>
        /// Set only by CreateGraph. When true, GetSearchPosition, GetOverlayText, UpadateGraph and
        /// ChangeRange split points by position instead of by name.
        /// </summary>
        bool IsMultipleSeries = false;

        public ReactivePropertySlim<int> ColumnIndex { get; set; } = new ReactivePropertySlim<int>(0);

        public ReactivePropertySlim<int> RowIndex { get; set; } = new ReactivePropertySlim<int>(0);

        public ReactivePropertySlim<int> ColumnSpan { get; set; } = new ReactivePropertySlim<int>(1);

        public ReactivePropertySlim<int> RowSpan { get; set; } = new ReactivePropertySlim<int>(1);

        public ReactivePropertySlim<Visibility> Visibility { get; set; } = new ReactivePropertySlim<Visibility>(System.Windows.Visibility.Visible);

        /// <summary>
        /// Maps a series name to labels that replace numeric Y values with text. It is filled by
        /// SetSeries and read when building axis templates and overlay text.
        /// </summary>
        public Dictionary<string, AxisLabelCollection> CustomLabels { get; set; } = new Dictionary<string, AxisLabelCollection>();

        /// <summary>
        /// One chart per SeriesItems entry in the same order, built by CreateCustomAreaGraph. The
        /// last entry is the only chart whose X axis labels are shown.
        /// </summary>
        public ReactiveProperty<XamDataChart[]> CustomAreaChart { get; set; } = new ReactiveProperty<XamDataChart[]>(Array.Empty<XamDataChart>());

        public ReactiveProperty<Axis> XAxis { get; set; } = new ReactiveProperty<Axis>();

        public ReactiveProperty<Axis> YAxis { get; set; } = new ReactiveProperty<Axis>();

        /// <summary>
        /// Read by CreateGraph and CreateCustomAreaGraph. Its length is the stride used in
        /// multiple-series mode, and entry 0 supplies the Y range in CreateGraph, so it needs at
        /// least one entry before either is called.
        /// </summary>
        public KeyValuePair<string, ServiceToolUart.Entity.IndicationItem>[] SeriesItems { get; set; } = Array.Empty<KeyValuePair<string, ServiceToolUart.Entity.IndicationItem>>();

        /// <summary>
        /// All points of all series in arrival order. In multiple-series mode the order itself
        /// assigns points to series: with 3 items, points 0 and 3 go to series 0 and points 1 and 4
        /// to series 1. DrawValue must therefore be called once per item, in SeriesItems order, for
        /// every sample.
        /// </summary>
        ReactiveCollection<GraphData> DataCollection { get; set; } = new ReactiveCollection<GraphData>();

        /// <summary>
        /// Filled only when a custom-area graph has six or more series, so null checks guard every
        /// use.
        /// </summary>
        public ReactiveProperty<XamDataChart> SeparateDisplayChart { get; set; } = new ReactiveProperty<XamDataChart>();

        public GraphDataChart()
        {
            // Dispatcher.Invoke runs synchronously on the UI thread, so every WPF object below
            // belongs to that thread even when the model is created from a worker thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                DataChart = new ReactiveProperty<XamDataChart>(new XamDataChart());
                GraphSeries = new ReactiveProperty<SeriesCollection>(new SeriesCollection());
                var legend = new Legend()
                {
                    Content = "",
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top,
                    TitleFontSize = 11d,
                    ItemsFontSize = 11d
                };
                GraphLegend = new ReactiveProperty<Legend>(legend);

                XValueOverlay = new ReactiveProperty<ValueOverlay>(new ValueOverlay());
                XValueOverlay.Value.Visibility = System.Windows.Visibility.Collapsed;
                XValueOverlay.Value.LegendItemVisibility = System.Windows.Visibility.Collapsed;
                XValueOverlay.Value.Value = 0;
                // "Orange" is a named colour, which ColorTranslator.FromHtml accepts along with
                // "#RRGGBB" codes.
                XValueOverlay.Value.Brush = GetMediaBrush("Orange");

                YLabelOverlay = new ValueOverlay() { Visibility = System.Windows.Visibility.Visible };
                YLabelOverlay.LegendItemVisibility = System.Windows.Visibility.Collapsed;
                // Borrows the default tick stroke of a fresh axis so the line matches the axis
                // ticks.
                YLabelOverlay.Brush = new CategoryXAxis().TickStroke;
                YLabelOverlay.Value = 0;
                YLabelOverlay.Thickness = 2d;
            });
        }

        public void DrawValue(ServiceToolUart.Entity.IndicationItem item, string valueString, string time)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // A string that does not parse leaves value at 0, so "abc" is still stored as a
                // point with Y = 0. Parsing uses the current culture.
                _ = double.TryParse(valueString, out double value);
                // Only XMinute is set here, so the "{XSecond}" label stays empty for points added
                // through this overload.
                DataCollection.Add(new() { Y = value, Name = item.Name, XMinute = time });
            });
        }

        /// <summary>
        /// Same as the overload above, but it also stores the seconds part, which SetXAxixLabel can
        /// show by switching the X label to "{XSecond}".
        /// </summary>
        public void DrawValue(ServiceToolUart.Entity.IndicationItem item, string valueString, string minute, string second)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                _ = double.TryParse(valueString, out double value);
                DataCollection.Add(new()
                {
                    Y = value,
                    Name = item.Name,
                    XMinute = minute,
                    XSecond = second
                });
            });
        }

        public CategoryXAxis? GetXAxis()
        {
            // In custom mode the last stacked chart is used, because it is the one whose X axis is
            // visible.
            if (UseCustomAxis)
            {
                var index = CustomAreaChart.Value.Length - 1;
                if (CustomAreaChart.Value[index].Axes[0] is CategoryXAxis axis)
                {
                    return axis;
                }
            }
            else
            {
                if (DataChart.Value.Axes[0] is CategoryXAxis axis)
                {
                    return axis;
                }
            }

            return null;
        }

        public NumericYAxis? GetYAxis(int chartNo = 0)
        {
            if (UseCustomAxis)
            {
                // An out-of-range chart number falls back to the first chart: with 3 charts,
                // chartNo 5 reads chart 0.
                chartNo = (CustomAreaChart.Value.Length <= chartNo) ? 0 : chartNo;
                if (CustomAreaChart.Value[chartNo].Axes[1] is NumericYAxis axis)
                {
                    return axis;
                }
            }
            else
            {
                if (DataChart.Value.Axes[1] is NumericYAxis axis)
                {
                    return axis;
                }
            }

            return null;
        }

        public int GetXAxisLabelCount()
        {
            if (UseCustomAxis)
            {
                if (CustomAreaChart.Value[0].Axes[0] is CategoryXAxis axis)
                {
                    // Number of labels minus one, i.e. the count of label steps. For example, 100
                    // items with an actual interval of 10 gives 100 / 10 = 10, returned as 9.
                    return ((int)(axis.ItemsCount / axis.ActualInterval)) - 1;
                }
            }
            else
            {
                if (DataChart.Value.Axes[0] is CategoryXAxis axis)
                {
                    return ((int)(axis.ItemsCount / axis.ActualInterval)) - 1;
                }
            }

            return 0;
        }

        public int GetSearchPosition(ValueSearchEntity searchEntity)
        {
            GraphData[] targetValues = Array.Empty<GraphData>();
            if (IsMultipleSeries)
            {
                var count = SeriesItems.Length;
                // Picks the points of the series at position Order using the same modulo stride as
                // CreateGraph. With 4 items and Order 1, these are points 1, 5, 9 and so on.
                targetValues = DataCollection.Where((x, dataNo) => searchEntity.Order == (dataNo % count)).ToArray();
            }
            else
            {
                // Otherwise the points are those whose Name matches the searched name through
                // IsKeyword.
                targetValues = DataCollection.Where(y => searchEntity.Name!.IsKeyword(y.Name)).ToArray();
            }

            if (targetValues.Length == 0)
            {
                // With no matching points there is nothing to search, so position 0 is returned.
                return 0;
            }

            switch (searchEntity.Type)
            {
                case SearchValueType.Maximum:
                    var max = targetValues.Max(x => x.Y);
                    // Pairs each Y with its index inside the filtered series and returns the first
                    // index holding the extreme value. Ys of 3, 7, 7, 2 give a maximum of 7 at
                    // index 1. The result is a position within that series, not within
                    // DataCollection.
                    return targetValues.Select((data, index) => (data.Y, index)).FirstOrDefault((x, st) => (x.Y == st), max).index;
                case SearchValueType.Minimum:
                    var min = targetValues.Min(x => x.Y);
                    return targetValues.Select((data, index) => (data.Y, index)).FirstOrDefault((x, st) => (x.Y == st), min).index;
                default:
                    return 0;
            }
        }

        public string GetOverlayText(int point)
        {
            var value = "";
            var digit = 1;

            if (IsMultipleSeries)
            {
                var count = SeriesItems.Length;
                for (var i = 0; i < GraphSeries.Value.Count; i++)
                {
                    // Takes the point-th point of series i by stride. Series whose data are
                    // shorter than point are skipped, so the text only lists series that have that
                    // point.
                    var data = DataCollection.Where((_, dataNo) => (i == (dataNo % count))).ElementAtOrDefault(point);
                    if (data == null)
                    {
                        continue;
                    }

                    // Values are rounded to one digit through RoundJis before being shown.
                    value += $"{data.Name}={data.Y.RoundJis(digit)} ";
                }
            }
            else
            {
                for (var i = 0; i < GraphSeries.Value.Count; i++)
                {
                    var seriesTag = GraphSeries.Value[i].Tag.ToString();
                    // Each series Tag selects its points by name, and point indexes that series'
                    // own list.
                    var data = DataCollection.Where(y => seriesTag.IsKeyword(y.Name)).ElementAtOrDefault(point);
                    if (data == null)
                    {
                        continue;
                    }

                    var targetValue = data.Y;

                    // For named levels, the label whose Value equals Y is shown, localized through
                    // the "GraphAxixLabel_" key with the raw label text as fallback. Y = 1 with a
                    // label {1, "On"} shows the localized "On".
                    if (CustomLabels.TryGetValue(data.Name!, out AxisLabelCollection? axises))
                    {
                        var axis = axises.FirstOrDefault((x, st) => x.Value == st, targetValue);
                        var label = axis?.Text;
                        var axisText = L10n.Localize($"GraphAxixLabel_{label}") ?? label;
                        value += $"{data.Name}={axisText} ";
                    }
                    else
                    {
                        // Without labels the raw double is printed unrounded, unlike the
                        // multiple-series branch.
                        value += $"{data.Name}={targetValue} ";
                    }
                }
            }

            return value;
        }

        public void SetSeries(ServiceToolUart.Entity.IndicationItem item, string title)
        {
            SetSeries(item.Name, item.SeriesAppearance, title);
        }

        public void SetSeries(string name, SeriesAppearanceEntity series, string title)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var labelSettingsIsHorizon = new AxisLabelSettings()
                {
                    FontSize = 11d,
                    Margin = new Thickness(0, 5, 0, 5),
                };

                var labelSettingsIsVertical = new AxisLabelSettings()
                {
                    FontSize = 11d,
                    Margin = new Thickness(5, 0, 5, 0),
                };

                switch (series.Type)
                {
                    case SeriesType.LineSeries:
                        // The first series added creates the shared X and Y axes; later series
                        // reuse them. A chart can therefore mix line and area series, which both
                        // use category X and numeric Y, while bar series need the numeric X and
                        // category Y pair that only a bar series creates.
                        if (XAxis.Value == null)
                        {
                            XAxis.Value = new CategoryXAxis() { LabelSettings = labelSettingsIsHorizon };
                            YAxis.Value = new NumericYAxis() { LabelSettings = labelSettingsIsVertical };
                        }

                        GraphSeries.Value.Add(new LineSeries()
                        {
                            Tag = name,
                            Title = title,
                            XAxis = (CategoryXAxis)XAxis.Value,
                            YAxis = (NumericYAxis)YAxis.Value,
                            ValueMemberPath = _labelY,
                            MarkerType = MarkerType.None,
                        });
                        break;

                    case SeriesType.BarSeries:
                        // Bar series swap orientation: the values run along a numeric X axis and
                        // the categories along the Y axis.
                        if (XAxis.Value == null)
                        {
                            XAxis.Value = new NumericXAxis() { LabelSettings = labelSettingsIsHorizon };
                            YAxis.Value = new CategoryYAxis() { LabelSettings = labelSettingsIsVertical };
                        }

                        GraphSeries.Value.Add(new BarSeries()
                        {
                            Tag = name,
                            Title = title,
                            XAxis = (NumericXAxis)XAxis.Value,
                            YAxis = (CategoryYAxis)YAxis.Value,
                            ValueMemberPath = _labelY,
                            MarkerType = MarkerType.None,
                            OutlineMode = SeriesOutlineMode.Collapsed,
                        });
                        break;

                    case SeriesType.AreaSeries:
                        if (XAxis.Value == null)
                        {
                            XAxis.Value = new CategoryXAxis() { LabelSettings = labelSettingsIsHorizon };
                            YAxis.Value = new NumericYAxis() { LabelSettings = labelSettingsIsVertical };
                        }

                        GraphSeries.Value.Add(new AreaSeries()
                        {
                            Tag = name,
                            Title = title,
                            XAxis = (CategoryXAxis)XAxis.Value,
                            YAxis = (NumericYAxis)YAxis.Value,
                            ValueMemberPath = _labelY,
                            MarkerType = MarkerType.None,
                            OutlineMode = SeriesOutlineMode.Collapsed,
                            LegendItemBadgeShape = LegendItemBadgeShape.Circle,
                        });

                        // UseCustomAxis is only ever switched on here, by an area series that asks
                        // for it; nothing in this class sets it back to false.
                        if (series.UseCustomAxis)
                        {
                            UseCustomAxis = series.UseCustomAxis;
                        }
                        break;
                }

                // グラフの目盛りの名前対応キーをTagで検索して紐付け
                if (series.Labels.Count > 0)
                {
                    // Dictionary.Add throws on a duplicate key, so each series name can register
                    // labels only once.
                    CustomLabels.Add(name, series.Labels);
                }
            });
        }

        public void SetSeriesColor(ServiceToolUart.Entity.IndicationItem item)
        {
            var name = item.Name;
            // ColorSetNo advances on every call, even when a custom colour is used or no series
            // matches. The palette has 20 entries and is reused from the start after the 20th
            // call.
            var htmlColor = string.IsNullOrEmpty(item.Color) ? DefaultColorSet[ColorSetNo % DefaultColorSet.Length] : item.Color;

            Application.Current.Dispatcher.Invoke(() =>
            {
                // If no series Tag matches the name, the colour is dropped. The palette index
                // still advances at the end of the method.
                if (!GraphSeries.Value.Any(x => name.IsKeyword(x.Tag.ToString())))
                {
                    return;
                }

                // Only the first matching series is coloured when several tags match the same
                // name.
                var series = GraphSeries.Value.FirstOrDefault(x => name.IsKeyword(x.Tag.ToString()));

                var colorBrush = GetMediaBrush(htmlColor);
                // Bar and area series also get the colour as their trend line brush, which
                // CreateGraph and CreateCustomAreaGraph copy into the zero baseline. Colouring
                // must therefore happen before those methods run for the baseline to match.
                series.Brush = colorBrush;
                if (series is BarSeries barSeries)
                {
                    barSeries.TrendLineBrush = colorBrush;
                }
                else if (series is AreaSeries areaSeries)
                {
                    areaSeries.TrendLineBrush = colorBrush;
                }
            });

            ColorSetNo++;
        }

        public void CreateGraph()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Multiple-series mode is chosen when the same IndicationItem appears more than
                // once in SeriesItems. In that case names cannot tell the series apart, so
                // position is used instead.
                IsMultipleSeries = SeriesItems.GroupBy(x => x.Value).Any(x => x.Count() > 1);

                if (IsMultipleSeries)
                {
                    var count = SeriesItems.Length;
                    // Sources here are lazy LINQ queries over DataCollection, so they are
                    // evaluated again each time the chart enumerates them. UpadateGraph replaces
                    // them with fixed arrays.
                    GraphSeries.Value.Iterate((x, i, st) =>
                    {
                        // Series i takes every count-th point starting at i; st carries the
                        // collection and the stride into the lambda.
                        x.ItemsSource = st.Item1.Where((b, dataNo) => (i == (dataNo % st.Item2)));
                    }, (DataCollection, count));
                }
                else
                {
                    GraphSeries.Value.Iterate((x, st) =>
                    {
                        var targetTag = x.Tag.ToString();
                        x.ItemsSource = st.Where(y => targetTag.IsKeyword(y.Name));
                    }, DataCollection);
                }

                if (XAxis.Value is CategoryXAxis horizonAxis)
                {
                    // The category axis draws its labels from the first series' points, so the X
                    // labels follow series 0 only.
                    horizonAxis.ItemsSource = GraphSeries.Value.Select(x => x.ItemsSource).ElementAtOrDefault(0);
                    horizonAxis.Label = _labelXmin;
                }

                if (YAxis.Value is CategoryYAxis verticalAxis)
                {
                    // For bar charts the categories are all points, across every series.
                    verticalAxis.ItemsSource = DataCollection;
                }
                else if (YAxis.Value is NumericAxisBase numericAxis)
                {
                    var name = SeriesItems[0].Value.Name!;
                    if (CustomLabels.TryGetValue(name, out AxisLabelCollection? axises))
                    {
                        var converter = new KeyIntToValueStringConverter();
                        // Fills the converter with level-to-text pairs, each localized through
                        // "GraphAxixLabel_" with the raw text as fallback. The TextBlock template
                        // built next binds to Item, and the converter turns each numeric tick into
                        // its text.
                        axises.Iterate((x, st) => st.ParameterList.Add((int)x.Value, L10n.Localize($"GraphAxixLabel_{x.Text}") ?? x.Text), converter);
                        var bindingBase = new Binding("Item")
                        {
                            Converter = converter,
                        };
                        var textBlock = new FrameworkElementFactory(typeof(TextBlock));
                        textBlock.SetBinding(TextBlock.TextProperty, bindingBase);
                        textBlock.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
                        var template = new DataTemplate() { VisualTree = textBlock };
                        // An interval of 1 gives each integer level its own tick, so every label
                        // entry can be shown.
                        numericAxis.Interval = 1;
                        YAxis.Value.Label = template;
                    }

                    // The Y range comes from the first item only, even when the chart holds
                    // several series.
                    var levelMaximum = SeriesItems[0].Value.SeriesAppearance.Maximum;
                    var levelMinimum = SeriesItems[0].Value.SeriesAppearance.Minimum;
                    var DefaultDivide = SeriesItems[0].Value.SeriesAppearance.DefaultDivide;
                    UpdateRange(levelMaximum, levelMinimum, DefaultDivide);
                }

                var margin = new Thickness(0, 5, 8, 0);
                var dataChart = new XamDataChart()
                {
                    Legend = GraphLegend.Value,
                    DefaultInteraction = Infragistics.Controls.InteractionState.None,
                    DragModifier = System.Windows.Input.ModifierKeys.Control,
                    IsHitTestVisible = true,
                    IsHorizontalZoomEnabled = true,
                    IsVerticalZoomEnabled = true,
                    Margin = margin,
                };

                XValueOverlay.Value.Axis = XAxis.Value;
                // The cursor line is bound, not set, so it moves with whatever view model supplies
                // these two paths.
                XValueOverlay.Value.SetBinding(UIElement.VisibilityProperty, new Binding("XValueOverlayVisibility.Value"));
                XValueOverlay.Value.SetBinding(ValueOverlay.ValueProperty, new Binding("XValueOverlayValue.Value"));
                YLabelOverlay.Axis = XAxis.Value;

                // Series are added before the overlays, so the cursor and the category-0 line are
                // added after the data series.
                dataChart.Series.AddRange(GraphSeries.Value);
                dataChart.Series.Add(YLabelOverlay);
                dataChart.Series.Add(XValueOverlay.Value);
                dataChart.Axes.Add(XAxis.Value);
                dataChart.Axes.Add(YAxis.Value);

                // The baseline at Y = 0 takes the trend line brush that SetSeriesColor gave to the
                // first area series. The brush reference is read now, so a colour set later does
                // not reach it.
                if (GraphSeries.Value.Any(x => x is AreaSeries))
                {
                    var newGraph = (AreaSeries)GraphSeries.Value.First(x => x is AreaSeries);
                    var trendLine = new ValueOverlay()
                    {
                        Axis = YAxis.Value,
                        LegendItemVisibility = System.Windows.Visibility.Collapsed,
                        Value = 0,
                        Thickness = 2,
                        BorderBrush = newGraph.TrendLineBrush,
                        Margin = margin,
                    };

                    // 基礎線を追加
                    dataChart.Series.Add(trendLine);
                }

                // Assigning a new chart raises the reactive property, which lets bound views swap
                // in the finished chart.
                DataChart.Value = dataChart;
            });
        }

        public void CreateCustomAreaGraph()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Custom-area mode always matches points by name and never computes
                // IsMultipleSeries.
                GraphSeries.Value.Iterate((x, st) =>
                {
                    var targetTag = x.Tag.ToString();
                    x.ItemsSource = st.Where(y => targetTag.IsKeyword(y.Name));
                }, DataCollection);

                var charts = new List<XamDataChart>();

                var count = SeriesItems.Length;

                // SeriesItems and GraphSeries are paired by index, so both need the same count and
                // order.
                for (int seriesNo = 0; seriesNo < SeriesItems.Length; seriesNo++)
                {
                    var series = SeriesItems[seriesNo];
                    var graphSeries = GraphSeries.Value[seriesNo];
                    var margin = new Thickness(0, 0, 10, 0);
                    graphSeries.Margin = margin;

                    // Each stacked chart gets its own X axis. Only the last one is visible with
                    // room for labels (extent 30 instead of 8), so the stack shares one visible
                    // time axis at the bottom.
                    var horizonAxis = new CategoryXAxis()
                    {
                        ItemsSource = graphSeries.ItemsSource,
                        Label = _labelXmin,
                        Visibility = (seriesNo == SeriesItems.Length - 1) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed,
                        TickLength = 3,
                        Margin = margin,
                    };

                    horizonAxis.LabelSettings = new AxisLabelSettings()
                    {
                        Extent = (seriesNo == SeriesItems.Length - 1) ? 30 : 8,
                        FontSize = 11,
                    };

                    // The Y range comes from this item's own appearance, with a tick at every
                    // integer level.
                    var verticalAxis = new NumericYAxis()
                    {
                        MaximumValue = series.Value.SeriesAppearance.Maximum,
                        MinimumValue = series.Value.SeriesAppearance.Minimum,
                        Interval = 1,
                        Margin = new Thickness(0, 0, 0, 0),
                        Padding = new Thickness(0),
                        ClipToBounds = false,
                    };

                    verticalAxis.LabelSettings = new AxisLabelSettings()
                    {
                        Margin = new Thickness(0, 0, 3, 0),
                        Padding = new Thickness(0),
                        ShowFirstLabel = true,
                        Extent = 55,
                        HorizontalAlignment = HorizontalAlignment.Right,
                        FontSize = 11
                    };

                    var name = series.Value.Name!;
                    if (CustomLabels.TryGetValue(name, out AxisLabelCollection? axises))
                    {
                        var converter = new KeyIntToValueStringConverter();
                        axises.Iterate((x, st) => st.ParameterList.Add((int)x.Value, L10n.Localize($"GraphAxixLabel_{x.Text}") ?? x.Text), converter);
                        var bindingBase = new Binding("Item")
                        {
                            Converter = converter,
                        };
                        var textBlock = new FrameworkElementFactory(typeof(TextBlock));
                        textBlock.SetBinding(TextBlock.TextProperty, bindingBase);
                        textBlock.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
                        var template = new DataTemplate() { VisualTree = textBlock };
                        verticalAxis.Label = template;
                    }

                    // The legend text appears only on the top chart, and only when the original
                    // legend has content. Margins are removed entirely when there is no text.
                    var isContent = !string.IsNullOrEmpty(GraphLegend.Value.Content.ToString());
                    var legend = new Legend()
                    {
                        Content = (seriesNo == 0 && isContent == true) ? GraphLegend.Value.Content : null,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Top,
                        ItemsVerticalAlignment = VerticalAlignment.Top,
                        Padding = new Thickness(0),
                        TitleFontSize = GraphLegend.Value.TitleFontSize,
                        ItemsFontSize = GraphLegend.Value.ItemsFontSize,
                        Margin = isContent == true
                        ? (seriesNo == 0 ? new Thickness(10, 10, 0, 0) : new Thickness(10, 0, 0, 0))
                        : new Thickness(0),
                    };

                    // Items whose maximum is 1 or less, such as 0/1 levels, are centred vertically
                    // instead of stretched. For example, Maximum = 1 gives Center and Maximum = 5
                    // gives Stretch.
                    var chart = new XamDataChart()
                    {
                        Legend = legend,
                        DefaultInteraction = Infragistics.Controls.InteractionState.None,
                        DragModifier = System.Windows.Input.ModifierKeys.Control,
                        IsHitTestVisible = true,
                        IsHorizontalZoomEnabled = true,
                        IsVerticalZoomEnabled = true,
                        Margin = new Thickness(0, 0, 0, 0),
                        VerticalAlignment = (series.Value.SeriesAppearance.Maximum > 1) ? VerticalAlignment.Stretch : VerticalAlignment.Center,
                    };

                    // This overlay is the cursor line for this chart. It is bound to the same
                    // paths as XValueOverlay, so every stacked chart shows the cursor at the same
                    // place.
                    var trendLine = new ValueOverlay()
                    {
                        Axis = horizonAxis,
                        Brush = XValueOverlay.Value.Brush,
                        LegendItemVisibility = System.Windows.Visibility.Collapsed,
                        Margin = margin,
                    };
                    trendLine.SetBinding(UIElement.VisibilityProperty, new Binding("XValueOverlayVisibility.Value"));
                    trendLine.SetBinding(ValueOverlay.ValueProperty, new Binding("XValueOverlayValue.Value"));

                    var labelOverlay = new ValueOverlay()
                    {
                        Axis = horizonAxis,
                        Visibility = YLabelOverlay.Visibility,
                        LegendItemVisibility = YLabelOverlay.LegendItemVisibility,
                        Value = YLabelOverlay.Value,
                        Brush = YLabelOverlay.Brush,
                    };

                    // Zero baseline on the Y axis, coloured from the area series' trend line brush
                    // when the series is an area series.
                    var bottomLine = new ValueOverlay()
                    {
                        Axis = verticalAxis,
                        LegendItemVisibility = System.Windows.Visibility.Collapsed,
                        Value = 0,
                        Thickness = 2,
                        Margin = margin,
                    };

                    // The area series is attached to this chart's own axes instead of the shared
                    // axes created in SetSeries.
                    if (graphSeries is AreaSeries areaSeries)
                    {
                        areaSeries.XAxis = horizonAxis;
                        areaSeries.YAxis = verticalAxis;
                        bottomLine.Brush = areaSeries.TrendLineBrush;
                    }

                    // With three or more charts, the rows get tighter: X labels align to the top
                    // and Y labels shift down by 8.
                    if (count >= 3)
                    {
                        horizonAxis.LabelSettings.VerticalAlignment = VerticalAlignment.Top;
                        verticalAxis.LabelSettings.Margin = new Thickness(0, 8, 3, 0);
                    }

                    // With six or more charts, every X axis is hidden and the visible time axis
                    // moves to SeparateDisplayChart, built together with the last chart.
                    if (count >= 6)
                    {
                        // 軸独立
                        var tagName = $"CustomAreaSeries{seriesNo}";
                        var grid1margin = new Thickness(0, 11, 0, 13);
                        var grid2margin = new Thickness(0, 11, 10, 13);
                        var grid3margin = new Thickness(0, 0, 8, 0);
                        var grid4margin = new Thickness(0, 11, 3, 0);
                        var grid5margin = new Thickness(0, 11, 8, 14);

                        chart.Margin = grid3margin;

                        graphSeries.MinHeight = 10;
                        graphSeries.Name = tagName;
                        graphSeries.Margin = grid2margin;

                        horizonAxis.Visibility = System.Windows.Visibility.Collapsed;
                        horizonAxis.LabelSettings.Extent = 36;

                        verticalAxis.Margin = grid1margin;
                        verticalAxis.LabelSettings.Margin = grid4margin;
                        // Height is bound to a path named after the series, such as
                        // CustomAreaSeries2, which is resolved against the chart's data context.
                        verticalAxis.SetBinding(FrameworkElement.HeightProperty, new Binding(tagName));

                        trendLine.Margin = grid1margin;
                        labelOverlay.Margin = grid1margin;
                        bottomLine.Margin = grid5margin;

                        // Only the last series builds the separate chart, reusing that series'
                        // axes as the template.
                        if ((count - 1) == seriesNo)
                        {
                            CreateSeparateDisplayChart(chart, horizonAxis, verticalAxis, graphSeries);
                        }
                    }

                    // Draw order is the series first, then the category-0 line, the zero baseline
                    // and the cursor on top.
                    chart.Series.Add(graphSeries);
                    chart.Series.Add(labelOverlay);
                    chart.Series.Add(bottomLine);
                    chart.Series.Add(trendLine);

                    chart.Axes.Add(horizonAxis);
                    chart.Axes.Add(verticalAxis);
                    charts.Add(chart);
                }

                // The whole array is replaced at once, so bound views see one change instead of
                // one per chart.
                CustomAreaChart.Value = charts.ToArray();
            });
        }

        public void UpadateGraph()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (IsMultipleSeries)
                {
                    var count = SeriesItems.Length;
                    GraphSeries.Value.Iterate((x, i, st) =>
                    {
                        // ToArray takes a snapshot, so points added by DrawValue after this call
                        // appear only at the next update.
                        x.ItemsSource = st.Item1.Where((b, dataNo) => (i == (dataNo % st.Item2))).ToArray();
                    }, (DataCollection, count));
                }
                else
                {
                    GraphSeries.Value.Iterate((x, st) =>
                    {
                        var targetTag = x.Tag.ToString();
                        x.ItemsSource = st.Where(y => targetTag.IsKeyword(y.Name)).ToArray();
                    }, DataCollection);
                }

                // Raised so bindings on GraphSeries read the new sources; the reactive property's
                // value is the same collection.
                RaisePropertyChanged(nameof(GraphSeries));

                if (UseCustomAxis)
                {
                    CustomAreaChart.Value.Iterate((x, i, st) =>
                    {
                        if (x.Axes[0] is CategoryXAxis horizonAxis)
                        {
                            // The i-th stacked chart takes the i-th series' points, which keeps
                            // each chart's categories in step with its own series.
                            horizonAxis.ItemsSource = st.Value[i].ItemsSource;
                        }
                    }, GraphSeries);

                    if (SeparateDisplayChart.Value != null)
                    {
                        if (SeparateDisplayChart.Value.Axes[0] is CategoryXAxis horizonAxis)
                        {
                            // The separate axis follows series 0, matching the first stacked
                            // chart.
                            horizonAxis.ItemsSource = GraphSeries.Value[0].ItemsSource;
                        }
                    }
                }
                else
                {
                    // Before CreateGraph runs, DataChart is the empty chart from the constructor,
                    // which has no axes to update.
                    if (DataChart.Value.Axes.Count > 0)
                    {
                        if (DataChart.Value.Axes[0] is CategoryXAxis horizonAxis)
                        {
                            horizonAxis.ItemsSource = GraphSeries.Value[0].ItemsSource;
                        }
                    }
                }
            });
        }

        public void UpdateRange(int maximum, int minimum = 0, int divide = 1)
        {
            // Equal bounds would give an empty range, so the axis is left unchanged.
            if (maximum == minimum)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (YAxis.Value is NumericAxisBase axis)
                {
                    axis.MaximumValue = maximum;
                    axis.MinimumValue = minimum;
                    if (divide > 1)
                    {
                        // Integer division: 0 to 100 with divide 4 gives an interval of 25, while
                        // 0 to 10 with divide 3 gives 3. With divide of 1 or less, the existing
                        // interval is kept.
                        axis.Interval = (maximum - minimum) / divide;
                    }
                }
            });
        }

        public void ChangeRange(GraphRangeEntity range)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var searchRange = Array.Empty<GraphData>();

                if (IsMultipleSeries)
                {
                    var count = SeriesItems.Length;
                    for (var i = 0; i < GraphSeries.Value.Count; i++)
                    {
                        var series = GraphSeries.Value[i];
                        // The first series' full list is kept as searchRange and later sets the X
                        // axis window, whatever slice the series themselves get.
                        if (i == 0)
                        {
                            searchRange = DataCollection.Where((x, dataNo) => (i == (dataNo % count))).ToArray();
                        }

                        // Each series shows points SeriesMinimum up to SeriesMaximum - 1 of its
                        // own list. For example, 10 and 50 skip 10 points and take 40.
                        var levels = DataCollection.Where((x, dataNo) => (i == (dataNo % count))).Skip(range.SeriesMinimum).Take(range.SeriesMaximum - range.SeriesMinimum).ToArray();
                        series.ItemsSource = levels;
                    }
                }
                else
                {
                    for (int i = 0; i < GraphSeries.Value.Count; i++)
                    {
                        var series = GraphSeries.Value[i];
                        var seriesTag = series.Tag.ToString();

                        if (i == 0)
                        {
                            searchRange = DataCollection.Where(y => seriesTag.IsKeyword(y.Name)).ToArray();
                        }

                        var levels = DataCollection.Where(y => seriesTag.IsKeyword(y.Name)).Skip(range.SeriesMinimum).Take(range.SeriesMaximum - range.SeriesMinimum).ToArray();
                        // The slice goes through SpanCopyTo with SeriesMinimum and the slice
                        // length into an array of SeriesMaximum slots. The series then draws from
                        // that array rather than from the slice itself.
                        GraphData[] backup = new GraphData[range.SeriesMaximum];
                        levels.SpanCopyTo(backup, range.SeriesMinimum, levels.Length);
                        series.ItemsSource = backup;
                    }
                }

                RaisePropertyChanged(nameof(GraphSeries));

                if (UseCustomAxis)
                {
                    foreach (var chart in CustomAreaChart.Value)
                    {
                        if (chart.Axes[0] is CategoryXAxis horizonAxis)
                        {
                            // The window starts at the first point whose XMinute, read as an
                            // integer, reaches XAxisMinimum, and stops before the first point
                            // above XAxisMaximum. Convert.ToInt32 throws on text that is not
                            // numeric.
                            var loadRage = searchRange.SkipWhile(data => Convert.ToInt32(data.XMinute) < range.XAxisMinimum).TakeWhile(data => Convert.ToInt32(data.XMinute) <= range.XAxisMaximum).ToArray();
                            horizonAxis.ItemsSource = loadRage;
                            // The label step spreads the window over XAxisDivided parts. For
                            // example, 120 points and XAxisDivided of 6 give an interval of 20.
                            horizonAxis.Interval = loadRage.Length / range.XAxisDivided;
                            SetXAxixLabel(range.DateTimeSteps, horizonAxis);
                        }
                    }

                    if (SeparateDisplayChart.Value != null)
                    {
                        if (SeparateDisplayChart.Value.Axes[0] is CategoryXAxis horizonAxis)
                        {
                            var loadRage = searchRange.SkipWhile(data => Convert.ToInt32(data.XMinute) < range.XAxisMinimum).TakeWhile(data => Convert.ToInt32(data.XMinute) <= range.XAxisMaximum).ToArray();
                            horizonAxis.ItemsSource = loadRage;
                            horizonAxis.Interval = loadRage.Length / range.XAxisDivided;
                            SetXAxixLabel(range.DateTimeSteps, horizonAxis);
                        }
                    }
                }
                else
                {
                    if (DataChart.Value.Axes[0] is CategoryXAxis horizonAxis)
                    {
                        var loadRage = searchRange.SkipWhile(data => Convert.ToInt32(data.XMinute) < range.XAxisMinimum).TakeWhile(data => Convert.ToInt32(data.XMinute) <= range.XAxisMaximum).ToArray();
                        horizonAxis.ItemsSource = loadRage;
                        horizonAxis.Interval = loadRage.Length / range.XAxisDivided;
                        SetXAxixLabel(range.DateTimeSteps, horizonAxis);
                    }
                }
            });
        }

        public void ClearValue()
        {
            // DataCollection.Clear runs on the UI thread because the chart sources read this
            // collection there.
            Application.Current.Dispatcher.Invoke(DataCollection.Clear);
        }

        public void ClearGraph()
        {
            // Points are cleared first, then the X axes lose their category sources so no stale
            // labels remain.
            ClearValue();

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (UseCustomAxis)
                {
                    CustomAreaChart.Value.Iterate(x =>
                    {
                        if (x.Axes[0] is CategoryXAxis horizonAxis)
                        {
                            horizonAxis.ItemsSource = null;
                        }
                    });

                    if (SeparateDisplayChart.Value != null)
                    {
                        if (SeparateDisplayChart.Value.Axes[0] is CategoryXAxis horizonAxis)
                        {
                            horizonAxis.ItemsSource = null;
                        }
                    }
                }
                else
                {
                    if (DataChart.Value.Axes[0] is CategoryXAxis horizonAxis)
                    {
                        horizonAxis.ItemsSource = null;
                    }
                }
            });
        }

        private void CreateSeparateDisplayChart(XamDataChart chart, CategoryXAxis customXAxis, NumericYAxis numericYAxis, Series series)
        {
            // A stand-alone chart copies the interaction and layout of the last stacked chart and
            // carries the visible time axis when six or more charts are stacked.
            SeparateDisplayChart.Value = new XamDataChart()
            {
                DefaultInteraction = chart.DefaultInteraction,
                DragModifier = chart.DragModifier,
                IsHitTestVisible = chart.IsHitTestVisible,
                IsHorizontalZoomEnabled = true,
                IsVerticalZoomEnabled = true,
                Margin = chart.Margin,
                VerticalAlignment = chart.VerticalAlignment,
            };

            // The X axis reuses the source and label of the given axis, but its label extent is
            // 66, leaving room for the shared time labels.
            var top = new CategoryXAxis()
            {
                ItemsSource = customXAxis.ItemsSource,
                Label = customXAxis.Label,
                TickLength = customXAxis.TickLength,
                Margin = customXAxis.Margin,
            };
            top.LabelSettings = new();
            top.LabelSettings.VerticalAlignment = customXAxis.LabelSettings.VerticalAlignment;
            top.LabelSettings.Extent = 66;

            // The Y axis mirrors the range and spacing of the source axis but is collapsed, so
            // only the time axis is seen.
            var bottom = new NumericYAxis()
            {
                MaximumValue = numericYAxis.MaximumValue,
                MinimumValue = numericYAxis.MinimumValue,
                Interval = numericYAxis.Interval,
                Margin = numericYAxis.Margin,
                Padding = numericYAxis.Padding,
                ClipToBounds = numericYAxis.ClipToBounds,
            };
            bottom.LabelSettings = new();
            bottom.LabelSettings.Margin = numericYAxis.LabelSettings.Margin;
            bottom.LabelSettings.Padding = numericYAxis.LabelSettings.Padding;
            bottom.LabelSettings.ShowFirstLabel = numericYAxis.LabelSettings.ShowFirstLabel;
            bottom.LabelSettings.Extent = numericYAxis.LabelSettings.Extent;
            bottom.LabelSettings.HorizontalAlignment = numericYAxis.LabelSettings.HorizontalAlignment;

            top.Visibility = System.Windows.Visibility.Visible;
            bottom.Visibility = System.Windows.Visibility.Collapsed;

            // This area series has no ItemsSource and is collapsed; it ties the new axes to a
            // series while drawing nothing itself.
            SeparateDisplayChart.Value.Series.Add(new AreaSeries()
            {
                Tag = series.Tag,
                Title = series.Title,
                XAxis = top,
                YAxis = bottom,
                ValueMemberPath = _labelY,
                MarkerType = MarkerType.None,
                Visibility = System.Windows.Visibility.Collapsed,
            });

            SeparateDisplayChart.Value.Axes.Add(top);
            SeparateDisplayChart.Value.Axes.Add(bottom);
        }

        private Color GetMediaColor(string htmlColor)
        {
            // FromHtml reads "#RRGGBB" codes and named colours, and the System.Drawing colour is
            // then rebuilt as a WPF colour from its ARGB parts.
            var color = System.Drawing.ColorTranslator.FromHtml(htmlColor);
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        private Brush GetMediaBrush(string htmlColor)
        {
            return new SolidColorBrush(GetMediaColor(htmlColor));
        }

        private void SetXAxixLabel(DateTimeSteps dateTime, CategoryXAxis axis)
        {
            // Seconds and minutes pick the matching GraphData property; any other step keeps the
            // label that is already set.
            axis.Label = dateTime switch
            {
                DateTimeSteps.Second => _labelXsec,
                DateTimeSteps.Minute => _labelXmin,
                _ => axis.Label,
            };
        }
    }
}
