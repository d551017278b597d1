/*
 * Builds and drives a grid of one to nine charts for the values the recorder collects. Initialize
 * copies the units and analyzer from Parameter, then does the setup on a pool task in this order:
 * lay out the chart cells, resolve each graph's series, redraw the whole buffer in history mode,
 * and start a polling thread in graph operating mode. After that it builds the WPF elements on the
 * dispatcher and applies the axis ranges. The polling thread redraws each time the newest buffered
 * frame changes. A record-number subscription moves the value overlay and starts one guarded
 * rebuild when the temperature or pressure unit has changed. GraphControlModels, RangeControls and
 * XValueOverlayLabel are built in the same loop, and their indexes match Setting.Value.Items.
 */
using Livet;
using Infragistics.Controls.Charts;
using Livet.Messaging;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Manager;
using ServiceToolUart.Models;
using ServiceToolUart.Views;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Unity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Common.Utils;


#nullable disable

namespace ServiceToolUart.ViewModels;

public sealed class GraphWindowViewModel: ViewModel
{
    #region Constants

    /// <summary>
    /// Number of layout slots. Each default Sheet array holds this many entries, one per graph
    /// position.
    /// </summary>
    private const int _maxGraphCount = 9;

    private const int VertSpacingWithLineFeed = 12;

    #endregion

    #region Fields

    private Thread _threadDraw;

    private AnimationManager _animationManager;
    
    private readonly Dictionary<string, AnimationEntity> _animationCache = new();

    private List<IndicationItem> itemCollection;

    /// <summary>
    /// The Sheet arrays start out as the nine-graph layout, and SetDataChartPosition replaces them.
    /// Entry i places graph i: graph 1 sits at column 0, row 1, spans 1 column and 2 rows.
    /// </summary>
    private int[] SheetColumns = { 0, 0, 0, 1, 1, 1, 3, 3, 3 };

    private int[] SheetColumnSpans = { 1, 1, 1, 2, 2, 2, 1, 1, 1 };

    private int[] SheetRows = { 0, 1, 3, 0, 1, 3, 0, 1, 3 };

    private int[] SheetRowSpans = { 1, 2, 1, 1, 2, 1, 1, 2, 1 };

    /// <summary>
    /// Every slot starts visible. SetDataChartPosition collapses the slots the current graph count
    /// does not use.
    /// </summary>
    private System.Windows.Visibility[] SheetVisibility = Enumerable.Repeat(System.Windows.Visibility.Visible, _maxGraphCount).ToArray();

    /// <summary>
    /// Range definitions, read in the first UpdateRangeControl call. UpdateGraphRange and
    /// ChangeAxis read it, so they need UpdateRange to have run first.
    /// </summary>
    private RangeCollection rangeCollection;

    /// <summary>
    /// Only the selectable ranges for the temperature unit last applied by UpdateRangeControl.
    /// </summary>
    private RangeEntity[] currentRangeCollection;

    /// <summary>
    /// The temperature unit that the ranges were last built for. UpdateControl compares it with
    /// Parameter.TemperatureUnit to detect a unit change.
    /// </summary>
    private TemperatureUnits currentTemperatureUnit;

    /// <summary>
    /// The pressure unit that the ranges were last built for. UpdateControl compares it with
    /// Parameter.PressureUnit.
    /// </summary>
    private PressureUnits currentPressureUnit;

    /// <summary>
    /// The setup task started by Initialize. Closed checks whether it has finished.
    /// </summary>
    private Task GraphDrawTask;

    /// <summary>
    /// 0 when idle, 1 while a unit rebuild runs. UpdateControl sets it with
    /// Interlocked.CompareExchange and ChangeIsBusyAsync clears it in its finally block, so at most
    /// one rebuild runs at a time.
    /// </summary>
    private int rebuildRunning;

    #endregion

    #region Properties

    /// <summary>
    /// Filled in by Unity property injection. Almost every method reads it, so it has to be set
    /// before Initialize.
    /// </summary>
    [Dependency]
    public IParameter Parameter { get; set; }

    /// <summary>
    /// Recorder Number.
    /// </summary>
    public Reactive.Bindings.ReadOnlyReactivePropertySlim<int> RecordNo => Parameter.RecordNo.ToReadOnlyReactivePropertySlim(0)
        .AddTo(base.CompositeDisposable);

    /// <summary>
    /// Recorder state (Read it immediately once. After that, refer to Parameter.Recorder).
    /// </summary>
    private RecordState RecordState { get; set; }

    /// <summary>
    /// The number of graphs. 
    /// </summary>
    private int GraphCount => Setting.Value.Items.Count;

    /// <summary>
    /// Unit status.
    /// </summary>
    private UnitStatusEntity CurrentUnitStatus { get; set; }

    /// <summary>
    /// Protocol analyzer. 
    /// </summary>
    private IProtocolAnalyzer CurrentAnalyzer { get; set; }

    /// <summary>
    /// Window title.
    /// </summary>
    public ReactiveProperty<string> Title { get; set; } = new(string.Empty);

    /// <summary>
    /// True is operation history mode.
    /// </summary>
    public ReactiveProperty<bool> IsHistoryMode { get; set; } = new(false);
      
    /// <summary>
    /// Graph setting.
    /// </summary>
    public ReactivePropertySlim<GraphSettingEntity> Setting { get; set; } = new(null);

    /// <summary>
    /// The Graph's model.
    /// </summary>
    public GraphDataChart[] GraphControlModels { get; set; } = [];
    
    #region RangeControl Properties

    /// <summary>
    /// The range control property.
    /// </summary>
    public ReactiveProperty<RangeControlEntity[]> RangeControls { get; set; } = new([]);


    #endregion

    #region XValueOverlay Proeprties

    /// <summary>
    /// The graph label.
    /// </summary>
    public ReactiveProperty<GraphLabellEntity[]> XValueOverlayLabel { get; set; } = new([]);

    /// <summary>
    /// Visibility of overlay bar.
    /// </summary>
    public ReactiveProperty<System.Windows.Visibility> XValueOverlayVisibility { get; set; } = new(System.Windows.Visibility.Collapsed);

    /// <summary>
    /// Label arrangement position. 
    /// </summary>
    public ReactivePropertySlim<double> XValueOverlayValue { get; set; } = new(0);

    #endregion

    #endregion

    #region Functions

    /// <summary>
    /// Explicit construction for Transition.
    /// </summary>
    public GraphWindowViewModel() { }


    /// <summary>
    /// Initialize.
    /// </summary>
    public void Initialize(object itemscontrol)
    {
        // Snapshot of the live status and analyzer. In history mode, InitializeSetting replaces
        // both with fresh instances.
        CurrentUnitStatus = Parameter.UnitStatus;
        CurrentAnalyzer = Parameter.Analyzer;
        // Keeps the units in effect at startup, so UpdateControl can notice a later unit change.
        currentTemperatureUnit = Parameter.TemperatureUnit;
        currentPressureUnit = Parameter.PressureUnit;

        this.IsHistoryMode.Value = Parameter.IsOperationHistory;

        // The heavy setup runs off the UI thread, and IsBusy is raised for its whole duration. The
        // order matters: InitilizeTask creates the chart models, and InitializeControl then builds
        // elements from them.
        GraphDrawTask = Task.Run(() =>
        {
            Parameter.IsBusy.Value = true;
            // Base-data indications. SetStatusValue feeds them into the unit status for every
            // frame in DrawAllValue.
            itemCollection = Parameter.Indications.GetIndicationCollection(IndicationGroup.QueryIdentifier,"BaseData");

            InitilizeTask();
            RefreshOperation();
            InitializeControl(itemscontrol);
        })
        .ContinueWith((task) => 
        {
            // The continuation runs whether the setup succeeded or faulted. It always clears
            // IsBusy and passes task.Exception on, which is non-null only when the work threw.
            Parameter.IsBusy.Value = false; 
            this.RaiseExceptionMessage(task.Exception, "InformationMessage", true);
        });


        
        // Subscribe update axis.
        this.RecordNo.Subscribe(UpdateControl).AddTo(base.CompositeDisposable);
    }

    /// <summary>
    /// Runs on the dispatcher. For each chart model it builds a bordered two-column grid, with the
    /// legend column at 1.5 star and the chart column at 7 star, and places it in the main grid at
    /// the model's cell. The caller must pass a Grid.
    /// </summary>
    public void InitializeControl(object itemscontrol)
    {
        Application.Current.Dispatcher.Invoke(() => 
        {
            var mainControl = (Grid)itemscontrol;
            this.GraphControlModels.Iterate(x => 
            {
                var cellMargin = new Border()
                {
                    BorderBrush = SystemColors.ControlDarkDarkBrush,
                    BorderThickness = new Thickness(0, 0, 1, 1)
                };
                var graphGrid = new Grid();
                graphGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.5, GridUnitType.Star) });
                graphGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });

                // Custom-axis graphs stack one area chart per row. Other graphs get a single chart
                // with the value overlay.
                if (x.UseCustomAxis)
                {
                    x.CreateCustomAreaGraph();

                    var legendGrid = new Grid();

                    var count = x.CustomAreaChart.Value.Length;
                    for (var i = 0; i < count; i++)
                    {
                        var axis = x.GetYAxis(i);
                        // Row height in star units comes from the axis maximum. A maximum of 1.0
                        // or less is used as is; a larger one is halved plus 0.5. For example, 0.5
                        // gives 0.5 and 4 gives 2.5.
                        var size = axis.MaximumValue <= 1.0 ? axis.MaximumValue : axis.MaximumValue / 2.0 + 0.5;

                        // Only the last row gets padding: +0.1 when there are three areas, nothing
                        // when there are six, +1 for any other count. With four areas and a last
                        // maximum of 4, the row is 2.5 + 1 = 3.5.
                        if (i == count - 1)
                        {
                            size = count switch
                            {
                                3 => size + 0.1,
                                6 => size,
                                _ => size + 1,
                            };
                        }

                        graphGrid.RowDefinitions.Add(new RowDefinition
                        {
                            Height = new GridLength(size, GridUnitType.Star)
                        });
                        legendGrid.RowDefinitions.Add(new RowDefinition
                        {
                            Height = GridLength.Auto
                        });
                    }

                    // Each area takes column 1 and the row matching its index. All areas of one
                    // graph share a SyncManager channel named after the graph, so zoom and pan
                    // follow each other. Each area's legend goes into the same row of the legend
                    // grid.
                    x.CustomAreaChart.Value.Iterate((area, row) => 
                    {
                        area.SetValue(Grid.ColumnProperty, 1);
                        area.SetValue(Grid.RowProperty, row);
                        
                        var sync = new SyncSettings { SyncChannel = x.Name, };
                        area.SetValue(SyncManager.SyncSettingsProperty, sync);
                        
                        legendGrid.Children.Add(area.Legend);
                        area.Legend.SetValue(Grid.RowProperty, row);
                    });

                    // The areas are added from last to first, so lower-index areas enter the grid
                    // later and sit above the higher-index ones in z-order.
                    for (var i = count - 1; i >= 0; i--)
                    {
                        graphGrid.Children.Add(x.CustomAreaChart.Value[i]);
                    }

                    // With six or more areas, an extra fixed 25-pixel row at index count holds
                    // SeparateDisplayChart. It joins the same sync channel as the areas.
                    if (count >= 6)
                    {
                        var chart = x.SeparateDisplayChart.Value;
                        graphGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });

                        var sync = new SyncSettings { SyncChannel = x.Name, };
                        chart.SetValue(SyncManager.SyncSettingsProperty, sync);
                        chart.SetValue(Grid.ColumnProperty, 1);
                        chart.SetValue(Grid.RowProperty, count);
                        graphGrid.Children.Add(chart);
                    }

                    // The legend grid spans both columns and every area row. It is added after the
                    // charts, so it lies above them in z-order.
                    graphGrid.Children.Add(legendGrid);
                    legendGrid.SetValue(Grid.ColumnProperty, 0);
                    legendGrid.SetValue(Grid.ColumnSpanProperty, 2);
                    legendGrid.SetValue(Grid.RowSpanProperty, count);
                }
                else
                {
                    var legend = x.GraphLegend.Value;

                    x.CreateGraph();

                    // These bindings have no explicit Source, so they resolve against the
                    // DataContext the overlay inherits. They tie the overlay to
                    // XValueOverlayVisibility and XValueOverlayValue.
                    x.XValueOverlay.Value.SetBinding(System.Windows.Controls.ContentControl.VisibilityProperty, new System.Windows.Data.Binding("XValueOverlayVisibility.Value"));
                    x.XValueOverlay.Value.SetBinding(ValueOverlay.ValueProperty, new System.Windows.Data.Binding("XValueOverlayValue.Value"));

                    var chart = x.DataChart.Value;
                    graphGrid.Children.Add(chart);
                    graphGrid.Children.Add(legend);

                    chart.SetValue(Grid.ColumnProperty, 1);
                    legend.SetValue(Grid.ColumnProperty, 0);
                    legend.SetValue(Grid.ColumnSpanProperty, 2);
                }

                // The cell position and spans come from the values SetDataChartPosition stored on
                // the model.
                cellMargin.Child = graphGrid;
                
                cellMargin.SetValue(Grid.ColumnProperty, x.ColumnIndex.Value);
                cellMargin.SetValue(Grid.RowProperty, x.RowIndex.Value);
                cellMargin.SetValue(Grid.ColumnSpanProperty, x.ColumnSpan.Value);
                cellMargin.SetValue(Grid.RowSpanProperty, x.RowSpan.Value);
                
                mainControl.Children.Add(cellMargin);
            });
        });

        // Dispatcher.Invoke returns only after the elements are built. UpdateRange then loads
        // rangeCollection, which UpdateGraphRange needs.
        UpdateRange();
        UpdateGraphRange();
    }

    /// <summary>
    /// Stop drawing when the window is closed.
    /// </summary>
    public void Closed()
    {

        // If the setup task has not finished, the busy flag is cleared here because the window is
        // going away. Stop then interrupts the polling thread.
        if (!this.GraphDrawTask.IsCompleted)
        {
            Parameter.IsBusy.Value = false;
        }

        this.Stop();
    }

    /// <summary>
    /// Change axis.
    /// </summary>
    /// <param name="contents"></param>
    public void ChangeAxis(string contents)
    {
        // Looks up a temperature range by the given name for the current unit. If none matches,
        // nothing changes. Otherwise the range applies only to graphs that have at least one
        // RangeSelectable series.
        var range = this.rangeCollection.GetTemperatureRangeEntity("GraphWindow", contents, Parameter.TemperatureUnit);
        if (range is null)
        {
            return;
        }

        this.GraphControlModels.Where(x => x.SeriesItems.Any(s => s.Value.HasGraphAttribute(GraphAttribute.RangeSelectable)))
        .Iterate(x => 
        {
            x.UpdateRange(range.Maximum, range.Minimum, 1);
        });
    }

    /// <summary>
    /// Open graph data search window.
    /// </summary>
    public void OpenGraphDataSearchWindow()
    {
        // The overlay's visibility also marks the search window as open, so a second call while it
        // is visible does nothing. CloseGraphDataSearchWindow collapses the overlay again.
        if (this.XValueOverlayVisibility.Value == System.Windows.Visibility.Visible)
        {
            return;
        }

        this.XValueOverlayVisibility.Value = System.Windows.Visibility.Visible;
        // Moves the overlay and refreshes its labels for the current record right away, before the
        // search window opens.
        UpdateControl(Parameter.RecordNo.Value);

        var viewmodel = new GraphDataSearchWindowViewModel(Setting.Value, Parameter);
        Messenger.Raise(new TransitionMessage(viewmodel, "ShowGraphDataSearchWindow"));
    }

    /// <summary>
    /// Close graph data search window.
    /// </summary>
    public void CloseGraphDataSearchWindow()
    {
        this.XValueOverlayVisibility.Value = System.Windows.Visibility.Collapsed;
    }

    /// <summary>
    /// Show graph setting dialog.
    /// </summary>
    public void ShowGraphSettingDialog()
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
            // The dialog gets the X axis of the first graph only, plus one named Y axis per graph.
            // This assumes at least one graph exists.
            var xAxis = this.GraphControlModels[0].GetXAxis();
            var yAxes = this.GraphControlModels.Select(x => new KeyValuePair<string, NumericYAxis>(x.Name, x.GetYAxis())).ToArray();
            var viewmodel = new GraphSettingDialogViewModel(Setting.Value, xAxis, yAxes, Parameter);
            Messenger.Raise(new TransitionMessage(viewmodel, "ShowGraphSettingDialog"));

            // A null Response leaves every graph unchanged. Otherwise the same response is applied
            // to all graphs.
            if (viewmodel.Response != null)
            {
                GraphControlModels.Iterate(x => 
                {
                    x.ChangeRange(viewmodel.Response);
                });
            }
        });
    }

    /// <summary>
    /// Serach function.
    /// </summary>
    /// <param name="pattern"></param>
    public void Search(ValueSearchEntity pattern)
    {
        // Uses the first graph whose Section equals the pattern's section. If no graph matches,
        // the search does nothing.
        var model = this.GraphControlModels.FirstOrDefault(x => x.Section.Equals(pattern.Section));
        if (model is null)
        {
            return;
        }

        var no = model.GetSearchPosition(pattern);

        // Writing Parameter.RecordNo feeds the RecordNo subscription, which runs UpdateControl and
        // moves the overlay to the found record.
        Parameter.RecordNo.Value = no;

    }

    #endregion

    #region Methods

    /// <summary>
    /// Initialize.
    /// </summary>
    private void InitilizeTask()
    {
        // SetDataChartPosition creates the models that SetGraphSettings indexes into.
        // InitializeSetting has to swap in the history analyzer before DrawAllValue uses it.
        SetDataChartPosition();
        InitializeSetting();
        SetGraphSettings();

        if (Parameter.IsOperationHistory)
        {
            DrawAllValue();
        }
    }

    /// <summary>
    /// Background worker method.
    /// </summary>
    private void BackgroundWorkerMethod()
    {
        // Polls every 200 ms and redraws only when the newest frame's time changes. drawTime
        // starts at DateTime.MinValue, so the first ready frame is always drawn.
        DateTime drawTime = DateTime.MinValue;
            
        try
        {
            while(true)
            {
                // The thread blocks here between polls. Stop interrupts it, and the
                // ThreadInterruptedException caught below ends the loop.
                Task.Delay(200).Wait();

                if (!Parameter.Recorder.ViewBuffer.UsingReady)
                {
                    continue;
                }

                // If the newest frame has the same time as the last one drawn, there is nothing
                // new to draw.
                if (DateTime.Equals(drawTime, Parameter.Recorder.ViewBuffer.MostRecently.Time))
                {
                    continue;
                }

                drawTime = Parameter.Recorder.ViewBuffer.MostRecently.Time;

                // Drawing happens on the UI thread. Each graph gets the new frame labelled with
                // its time and is then refreshed.
                Application.Current.Dispatcher.Invoke(() =>
                {

                    for (var c = 0; c < this.GraphCount; c++)
                    {
                        var graphics = this.GraphControlModels[c];

                        DrawValue(graphics, c, drawTime);

                        graphics.UpadateGraph();
                    }

                });
            }
        }
        catch(ThreadAbortException)
        {
            // nop.
        }
        catch (ThreadInterruptedException)
        {
            // nop.
        }
        catch (OutOfMemoryException ex)
        {
            // On out-of-memory, the master window's view model is told on the UI thread, if that
            // window and view model exist.
            Application.Current.Dispatcher.Invoke(() =>
            {
                _ = AppUtils.GetProductName();
                var win = Application.Current.Windows.OfType<MasterWindow>().FirstOrDefault();
                if (win is not null)
                {
                    if (win.DataContext is MasterWindowViewModel vm)
                    {
                        vm.OutOfMemoryExceptionHandlMethod();
                    }
                }
                throw ex;
            });
        }
        catch (Exception ex)
        {
            // Any other exception is reported and ends the polling thread. Live drawing then stays
            // stopped until RefreshOperation starts a new thread.
            this.RaiseExceptionMessage(ex, "InformationMessage", true);
        }
    }

    /// <summary>
    /// The unit is switched, and the range is updated.
    /// </summary>
    private void UpdateRange()
    {
        // Rebuilds the range controls, then stores the current units so UpdateControl stops seeing
        // a unit change.
        UpdateRangeControl();

        this.currentTemperatureUnit = Parameter.TemperatureUnit;
        this.currentPressureUnit = Parameter.PressureUnit;
    }

    /// <summary>
    /// Update range control.
    /// </summary>
    private void UpdateRangeControl()
    {
        // The first call loads the range definitions and always builds the controls. Later calls
        // return early when the temperature unit is unchanged, so a pressure-only change does not
        // rebuild them here.
        if (this.rangeCollection is null)
        {
            this.rangeCollection = new RangeCollection().Read();
        }
        else
        {
            if (Parameter.TemperatureUnit == this.currentTemperatureUnit)
            {
                return;
            }
        }

        var key = "GraphWindow";
        this.currentRangeCollection = this.rangeCollection.GetTemperatureCollection(key, Parameter.TemperatureUnit).Where(x => x.IsSelectable).ToArray();

        var controls = this.RangeControls.Value;
        // RangeControls and GraphControlModels come from the same loop in SetDataChartPosition, so
        // index i refers to the same cell in both. Graphs with a RangeSelectable series get the
        // selectable list and the default range. First requires exactly such a default entry, or
        // it throws. Every other graph's range control is collapsed.
        this.GraphControlModels.Iterate((x, i) => 
        {
            if (x.SeriesItems.Any(s => s.Value.HasGraphAttribute(GraphAttribute.RangeSelectable)))
            {
                controls[i].RangeName = x.Name;

                controls[i].RangeArray.Value = this.currentRangeCollection;
                var range = this.currentRangeCollection.First(c => c.IsDefault);
                x.UpdateRange(range.Maximum, range.Minimum, 1);
            }
            else
            {
                controls[i].Visibility = System.Windows.Visibility.Collapsed;
            }
        });

        // The entries changed in place, so bindings on RangeControls are notified of the same array.
        this.RangeControls.ForceNotify();
    }
    
    /// <summary>
    /// The refresh.
    /// </summary>
    private void RefreshOperation()
    {
        // Any running polling thread is stopped first, so at most one runs at a time. A new one
        // starts only in Graph operating mode; in any other mode no live drawing happens.
        Stop();

        if (Parameter.RecordSetting.Value.OperatingMode != OperatingMode.Graph)
        {
            return;
        }

        this.RecordState = Parameter.Recorder.RecordState;
        Start();
    }

    /// <summary>
    /// Start background.
    /// </summary>
    private void Start()
    {
        // A background thread, so it does not keep the process alive after the windows close.
        _threadDraw = new Thread(BackgroundWorkerMethod);
        _threadDraw.IsBackground = true;
        _threadDraw.Name = nameof(BackgroundWorkerMethod);
        _threadDraw.Priority = ThreadPriority.Normal;
        _threadDraw.Start();
    }

    /// <summary>
    /// Stop background.
    /// </summary>
    private void Stop()
    {
        // Interrupts only a thread that exists and is still alive. A null thread counts as not
        // alive.
        if(_threadDraw?.IsAlive ?? false)
        {
            _threadDraw.Interrupt();
        }
    }
    
    /// <summary>
    /// Initilize setting.
    /// </summary>
    private void InitializeSetting()
    {
        // Only history mode changes anything here. It creates a fresh UnitStatusEntity and an
        // analyzer that writes into it using the current units. The analyzer also gets a
        // KeyValueManager loaded from the localized path of the connected equipment's translate
        // file. Live mode keeps the status and analyzer copied in Initialize.
        var systemUnitEntity = Parameter.SystemUnit;
        var connectedEquipment = Parameter.GetConnectedEquipment();

        if (Parameter.IsOperationHistory)
        {
            this.CurrentUnitStatus = new UnitStatusEntity();
            this.CurrentAnalyzer = new EnhancedProtocolAnalyzer(systemUnitEntity, this.CurrentUnitStatus)
            {
                PressureUnit = Parameter.PressureUnit,
                TemperatureUnit = Parameter.TemperatureUnit,
                WeightUnit = Parameter.WeightUnit,
                CapacityUnit = Parameter.CapacityUnit,
            };

            var path = LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppFilePath(connectedEquipment.Translate));
            var km = new KeyValueManager();
            km.Load(path);
            this.CurrentAnalyzer.KeyValueManager = km;
        }
    }

    /// <summary>
    /// Set graph settings.
    /// </summary>
    private void SetGraphSettings()
    {
        // Graph i takes its Section from the first series of setting item i, so each item needs at
        // least one series. It also takes the item's name.
        this.Setting.Value.Items.Iterate((setting, i) => 
        {
            this.GraphControlModels[i].Section = setting.Series[0].Section;
            this.GraphControlModels[i].Name = setting.Name;

            CreateSeries(setting, i);
        });
    }

    /// <summary>
    /// Create series.
    /// </summary>
    private void CreateSeries(GraphSettingItem setting, int index)
    {
        // Each configured series is matched in its section by keyword name and order, and series
        // with no match are skipped. Every entry is keyed by the graph index as a string, which is
        // how both DrawValue overloads pick this graph's series.
        var seriesItems = new List<KeyValuePair<string, IndicationItem>>();
        setting.Series.Iterate(x => 
        {
            var collection = Parameter.Indications.GetIndicationCollection(IndicationGroup.QueryIdentifier, x.Section);
            var item = collection.FirstOrDefault(collection => collection.Name.IsKeyword(x.Name) && collection.Order == x.Order);

            if(item is not null)
            {
                var graph = GraphControlModels[index];
                // Uses the localized legend when one exists, and otherwise falls back to the raw
                // indication name.
                var legend = L10n.Localize($"GraphLegend_{item.Name}") ?? item.Name;

                graph.SetSeries(item, legend);
                graph.SetSeriesColor(item);
                seriesItems.Add(new KeyValuePair<string, IndicationItem>(index.ToString(), item));

                Application.Current.Dispatcher.Invoke(() =>
                {
                    // The legend content is set only while it is still empty, so the first matched
                    // series that has a Title decides it.
                    if (string.IsNullOrEmpty($"{graph.GraphLegend.Value.Content}") && !string.IsNullOrEmpty(item.Title))
                    {
                        var title = L10n.Localize($"GraphLegend_Outdoor_{item.Title}");
                        // When an outdoor title exists and the unit is a follower, the follower
                        // text replaces it.
                        if (title != null && Parameter.UnitStatus.IsFollower)
                        {
                            title = L10n.Localize("TextFollower");
                        }
                        // Content prefers the localized Title, then the title found above, then
                        // the raw Title. When a title was found, a line with the 1-based graph
                        // number goes first; index 2 gives the graph-number label followed by 3, a
                        // line break, then the content.
                        var content = $"{L10n.Localize("GraphLegend_" + item.Title) ?? title ?? item.Title}";
                        if (title != null)
                        {
                            var graphNo = $"{L10n.Localize("GraphLegend_GraphNo")}" + $"{index + 1}";
                            content = $"{graphNo}" + '\n' + $"{content}";
                        }
                        graph.GraphLegend.Value.Content = content;
                    }
                    // Legends with a line break get a one-unit margin.
                    if (legend.Contains('\n'))
                    {
                        graph.GraphLegend.Value.Margin = new Thickness(1);
                    }
                });
            }
        });

        // Replaces the graph's series list with the entries just matched.
        this.GraphControlModels[index].SeriesItems = seriesItems.ToArray();
    }

    /// <summary>
    /// Draw all value.
    /// </summary>
    private void DrawAllValue()
    {
        // Clears every graph and starts a fresh DrawingBuffer. For each buffered frame it
        // accumulates the frame, updates the unit status, then draws every graph at that frame
        // index.
        this.GraphControlModels.Iterate(x => x.ClearValue());

        this.CurrentAnalyzer.PressureUnit = Parameter.PressureUnit;
        this.CurrentAnalyzer.DrawingBuffer = new DrawingBuffer(Parameter.RecordSetting.Value.FileType, Parameter.SerialSetting.Value.CommunicationFormat);
        for (var i = 0; i < Parameter.Recorder.ViewBuffer.Count; i++)
        {
            this.CurrentAnalyzer.DrawingBuffer.Accumulate(Parameter.Recorder.ViewBuffer.GetFrame(i), true);
            SetStatusValue();
            
            // Both values are truncated totals, not clock parts. An elapsed time of 125.7 seconds
            // gives minute 2 and second 125.
            var minute = Parameter.Recorder.ViewBuffer.GetPassageTimeSpan(i).TotalMinutes;
            var second = Parameter.Recorder.ViewBuffer.GetPassageTimeSpan(i).TotalSeconds;

            for (var c = 0; c < this.GraphCount; c++)
            {
                var graphics = this.GraphControlModels[c];
                DrawValue(graphics, c, i, (int)minute, (int)second);
            }
        }
        
        // Graphs are refreshed once after all frames are accumulated, not after each frame.
        for (var c = 0; c < this.GraphCount; c++)
        {
            var graphics = this.GraphControlModels[c];
            graphics.UpadateGraph();
        }
        
        this.RaisePropertyChanged("GraphControlModels");

    }

    /// <summary>
    /// Draw valu.e
    /// </summary>
    private void DrawValue(GraphDataChart graphics, int index, DateTime drawDateTime)
    {
        // Live drawing. Only series keyed with this graph's index are drawn, and series whose key
        // is in the hidden set are drawn with an empty value.
        var setting = this.Setting.Value.Items[index];
        var hiddenKeys = this.GetHiddenIndicationKeys(setting);

        graphics.SeriesItems
            .Where(x => x.Key.IsKeyword(index.ToString()))
            .Iterate(x => 
            {
                if (hiddenKeys.Contains(x.Key))
                {
                    graphics.DrawValue(x.Value, string.Empty, drawDateTime.ToString("HH.mm.ss.ff"));
                }
                else
                {
                    var result = this.CurrentAnalyzer.Analyze(x.Value.Address, x.Value.Type, x.Value.SubParameter);
                    // With no Format, the first analysis result is used; otherwise every result
                    // fills CompositedFormat. The time label uses HH.mm.ss.ff, so 14:03:07.25
                    // becomes 14.03.07.25.
                    var value = string.IsNullOrEmpty(x.Value.Format) ? result[0].ToString()
                                                : string.Format(default(IFormatProvider), x.Value.CompositedFormat, result);
                    graphics.DrawValue(x.Value, value, drawDateTime.ToString("HH.mm.ss.ff"));
                }
            });
    }

    /// <summary>
    /// Draw value.
    /// </summary>
    private void DrawValue(GraphDataChart graphics, int index, int no, int minute, int second)
    {
        // History drawing works like the live version but is labelled with the elapsed minute and
        // second.
        var setting = Setting.Value.Items[index];
        var hiddenKeys = this.GetHiddenIndicationKeys(setting);

        graphics.SeriesItems
            .Where(x => x.Key.IsKeyword(index.ToString()))
            .Iterate(x => 
            {
                // Frames outside the bottom axis's valid window are drawn blank. With ValidMinimum
                // 10, frame 5 gets an empty value.
                if (no < setting.BottomAxis.ValidMinimum || no > setting.BottomAxis.ValidMaximum)
                {
                    graphics.DrawValue(x.Value, string.Empty, minute.ToString(), second.ToString());
                }
                else
                {
                    if (hiddenKeys.Contains(x.Key))
                    {
                        graphics.DrawValue(x.Value, string.Empty, minute.ToString(), second.ToString());
                    }
                    else
                    {
                        var result = CurrentAnalyzer.Analyze(x.Value.Address, x.Value.Type, x.Value.SubParameter);
                        var value = string.IsNullOrEmpty(x.Value.Format) ? result[0].ToString()
                                : string.Format(default(IFormatProvider), x.Value.CompositedFormat, result);
                        graphics.DrawValue(x.Value, value, minute.ToString(), second.ToString());

                    }

                }
            });
    }

    /// <summary>
    /// Get x axis label count.
    /// </summary>
    private int GetXAxisLabelCount()
    {
        // Returns 0 when there are no graphs. Otherwise it reads the label count of the first
        // graph only.
        if (this.GraphCount < 1 || this.GraphControlModels.Length < 1)
        {
            return 0;
        }
        return this.GraphControlModels[0].GetXAxisLabelCount();
    }

    /// <summary>
    /// Set status value.
    /// </summary>
    private void SetStatusValue()
    {
        // Routes each base-data value into the unit status by its title prefix. Outdoor and indoor
        // items pass a 0-based unit index, so Order 1 becomes 0. Only the first analysis result is
        // stored.
        foreach (var item in this.itemCollection)
        {
            if (item.Title.IsKeyStart("outdoor"))
            {
                this.CurrentUnitStatus.SetOutdoorValue(item.Order - 1, item.Name, this.CurrentAnalyzer.Analyze(item.Address, item.Type, item.SubParameter)[0]);
            }
            else if (item.Title.IsKeyStart("indoor"))
            {
                this.CurrentUnitStatus.SetIndoorValue(item.Order - 1, item.Name, this.CurrentAnalyzer.Analyze(item.Address, item.Type, item.SubParameter)[0]);
            }
            else if (item.Title.IsKeyStart("refrigerant"))
            {
                this.CurrentUnitStatus.SetRefrigerantValues(item.Name, this.CurrentAnalyzer.Analyze(item.Address, item.Type, item.SubParameter)[0]);
            }
            else if (item.Title.IsKeyStart("systemcontrol"))
            {
                this.CurrentUnitStatus.SetSystemControlValues(item.Name, this.CurrentAnalyzer.Analyze(item.Address, item.Type, item.SubParameter)[0]); 
            }
            else
            {
                this.CurrentUnitStatus.SetValue(item.Name, this.CurrentAnalyzer.Analyze(item.Address, item.Type, item.SubParameter)[0]); 
            }
        }
    }

    /// <summary>
    /// Set data chart position.
    /// </summary>
    private void SetDataChartPosition()
    {
        // Picks cell positions and spans for the graph count. Every position and span stays within
        // columns and rows 0 to 3. A count outside 1 to 9 matches no case and keeps the current
        // arrays.
        var count = GraphCount;

        switch (count)
        {
            case 1:

                this.SheetColumns = [0, 0 , 0, 0, 0, 0, 0, 0 , 0, ];
                this.SheetRows = [0, 0 , 0, 0, 0, 0, 0, 0 , 0 ];
                this.SheetColumnSpans = [ 4, 1, 1, 1, 1, 1, 1, 1, 1  ];
                this.SheetRowSpans = [ 4 , 1, 1, 1, 1, 1, 1, 1, 1 ];
                this.SheetVisibility = [ Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed ];

                break;

            case 2:

                this.SheetColumns = [ 0, 0, 0, 0, 0, 0, 0, 0, 0 ];
                this.SheetRows = [ 0, 2, 0, 0, 0, 0, 0, 0, 0 ];
                this.SheetColumnSpans = [ 4, 4, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 ];
                this.SheetRowSpans = [ 2, 2, 1, 1, 1, 1, 1, 1, 1 ];
                this.SheetVisibility = [ Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed ];

                break;

            case 3:

                this.SheetColumns = [ 0, 0, 0, 0, 0, 0, 0, 0, 0 ];
                this.SheetRows = [ 0, 1, 3, 0, 0, 0, 0, 0 , 0 ];
                this.SheetColumnSpans = [ 4, 4, 4, 1, 1, 1, 1, 1, 1 ];
                this.SheetRowSpans = [ 1, 2, 1, 1, 1, 1, 1, 1 , 1 ];
                this.SheetVisibility = [ Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed ];

                break;

            case 4:

                this.SheetColumns = [ 0, 0, 2, 2, 0, 0, 0, 0, 0 ];
                this.SheetRows = [ 0, 2, 0, 2, 0, 0, 0, 0, 0 ];
                this.SheetColumnSpans = [ 2, 2, 2, 2, 1, 1, 1, 1, 1 ];
                this.SheetRowSpans = [ 2, 2, 2, 2, 1, 1, 1, 1, 1 ];
                this.SheetVisibility = [ Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed ];

                break;

            case 5:

                this.SheetColumns = [ 0, 0, 0, 2, 2, 0, 0, 0, 0 ];
                this.SheetRows = [ 0, 1, 3, 0, 1, 0, 0, 0, 0 ];
                this.SheetColumnSpans = [ 2, 2, 2, 2, 2, 1, 1, 1, 1 ];
                this.SheetRowSpans = [ 1, 2, 1, 1, 2, 1, 1, 1, 1 ];
                this.SheetVisibility = [ Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed ];

                break;

            case 6:

                this.SheetColumns = [ 0, 0, 0, 2, 2, 2, 0, 0, 0 ];
                this.SheetRows = [ 0, 1, 3, 0, 1, 3, 0, 0, 0 ];
                this.SheetColumnSpans = [ 2, 2, 2, 2, 2, 2, 1, 1, 1 ];
                this.SheetRowSpans = [ 1, 2, 1, 1, 2, 1, 1, 1, 1 ];
                this.SheetVisibility = [ Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed, Visibility.Collapsed ];

                break;

            case 7:

                this.SheetColumns = [ 0, 0, 0, 1, 1, 1, 3, 0, 0 ];
                this.SheetRows = [ 0, 1, 3, 0, 1, 3, 0, 0, 0 ];
                this.SheetColumnSpans = [ 1, 1, 1, 2, 2, 2, 1, 1, 1 ];
                this.SheetRowSpans = [ 1, 2, 1, 1, 2, 1, 1, 1, 1 ];
                this.SheetVisibility = [ Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed, Visibility.Collapsed ];

                break;

            case 8:

                this.SheetColumns = [ 0, 0, 0, 1, 1, 1, 3, 3, 0 ];
                this.SheetRows = [ 0, 1, 3, 0, 1, 3, 0, 1, 0 ];
                this.SheetColumnSpans = [ 1, 1, 1, 2, 2, 2, 1, 1, 1 ];
                this.SheetRowSpans = [ 1, 2, 1, 1, 2, 1, 1, 2, 1 ];
                this.SheetVisibility = [ Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Visible, Visibility.Collapsed ];

                break;

            case 9:

                this.SheetColumns = [ 0, 0, 0, 1, 1, 1, 3, 3, 3 ];
                this.SheetRows = [ 0, 1, 3, 0, 1, 3, 0, 1, 3 ];
                this.SheetColumnSpans = [ 1, 1, 1, 2, 2, 2, 1, 1, 1 ];
                this.SheetRowSpans = [ 1, 2, 1, 1, 2, 1, 1, 2, 1 ];
                // A new Visibility array is all Visible, because Visible is the enum's zero value.
                this.SheetVisibility = new System.Windows.Visibility[_maxGraphCount];
                break;
        }

        var graphLIst = new List<GraphDataChart>();
        var rangeList = new List<RangeControlEntity>();
        var labelList = new List<GraphLabellEntity>();

        // Each graph, range control and overlay label gets the same cell, so the controls and
        // labels sit over their own chart.
        for (var i = 0; i < count; i++)
        {
            var entity = new GraphDataChart();
            entity.ColumnIndex.Value = this.SheetColumns[i];
            entity.RowIndex.Value = this.SheetRows[i];
            entity.ColumnSpan.Value = this.SheetColumnSpans[i];
            entity.RowSpan.Value = this.SheetRowSpans[i];
            entity.Visibility.Value = this.SheetVisibility[i];

            graphLIst.Add(entity);

            var controlEntity = new RangeControlEntity
            {
                Column = this.SheetColumns[i],
                Row = this.SheetRows[i],
                ColumnSpan = this.SheetColumnSpans[i],
                RowSpan = this.SheetRowSpans[i],
                Visibility = this.SheetVisibility[i]
            };
            rangeList.Add(controlEntity);

            var labelEntity = new GraphLabellEntity
            {
                Column = this.SheetColumns[i],
                Row = this.SheetRows[i],
                ColumnSpan = this.SheetColumnSpans[i],
                RowSpan = this.SheetRowSpans[i],
            };
            labelList.Add(labelEntity);
        }

        this.GraphControlModels = graphLIst.ToArray();
        this.RangeControls.Value = rangeList.ToArray();
        this.XValueOverlayLabel.Value = labelList.ToArray();
    }

    /// <summary>
    /// Get the key of the indication to be hidden.
    /// </summary>
    /// <param name="setting"></param>
    /// <returns></returns>
    private HashSet<string> GetHiddenIndicationKeys(GraphSettingItem setting)
    {
        // Returns an empty set when the setting hides nothing.
        var keys = new HashSet<string>();
        if (!setting.HiddenIndications.Any())
        {
            return keys;
        }

        foreach (var item in setting.HiddenIndications)
        {
            // The animation manager is created and loaded only once, the first time it is needed.
            if (this._animationManager is null)
            {
                this._animationManager = new AnimationManager();
                this._animationManager.Load(true);
            }

            // Animations are cached by name. A name with no animation is skipped and not cached,
            // so it is looked up again on the next call.
            AnimationEntity animationItem = null;
            if (this._animationCache.ContainsKey(item.Animation))
            {
                animationItem = this._animationCache[item.Animation];
            }
            else
            {
                animationItem = this._animationManager.GetAnimation(item.Animation);
                if (animationItem is null)
                {
                    continue;
                }
                this._animationCache.Add(item.Animation, animationItem);
            }

            var analyzeResult = default(string);

            var result = this.CurrentAnalyzer.Analyze(item.Address, item.Type, item.SubParameter);
            analyzeResult = string.Format(default(IFormatProvider), item.CompositedFormat, result);

            // Finds the motions for the formatted current value. Keys of Visibility motions whose
            // value is False, compared case-insensitively, are collected. The callers compare
            // these keys with series keys, which are graph-index strings.
            var motions = this._animationManager.GetMotionCollection(animationItem, analyzeResult);
            if (motions is not null)
            {
                motions.Where(x => x.Motion == Motion.Visibility
                    && bool.FalseString.Equals(x.Value, StringComparison.OrdinalIgnoreCase))
                    .ToArray()
                    .Iterate(x => keys.Add(x.Key));
            }
        }
        return keys;
    }

    /// <summary>
    /// Update graph range. 
    /// </summary>
    private void UpdateGraphRange()
    {
        // For each graph, every series found in its section applies a range: pressure-axis series
        // get the pressure range for the current unit, and temperature-axis series get the
        // temperature range for their section. When a graph has several such series, the last one
        // applied wins. rangeCollection must already be loaded.
        int index = 0;
        while (index < this.GraphCount)
        {
            this.Setting.Value.Items[index].Series.Iterate(x =>
            {
                var collection = Parameter.Indications.GetIndicationCollection(IndicationGroup.QueryIdentifier, x.Section);
                var item = collection.FirstOrDefault(collection => collection.Name.IsKeyword(x.Name) && collection.Order == x.Order);
                if (item is null)
                {
                    return;
                }

                var key = "GraphWindow";
                RangeEntity range = null;
                if (item.HasGraphAttribute(GraphAttribute.PressureAxis))
                {
                    range = this.rangeCollection.GetPressureRangeEntity(key, Parameter.PressureUnit);
                }
                else if (item.HasGraphAttribute(GraphAttribute.TemperatureAxis))
                {
                    range = this.rangeCollection.GetTemperatureRangeEntity(key, x.Section, Parameter.TemperatureUnit);
                }

               if(range is not null)
               {
                   this.GraphControlModels[index].UpdateRange(range.Maximum, range.Minimum, 1);
               }
            });

            index++;
        }
    }


    /// <summary>
    /// Processing when a unit is switched during history operation.
    /// </summary>
    private void SelectedUnitChanged()
    {
        // Ranges are reapplied first. In record mode the graphs are only cleared; otherwise the
        // analyzer takes the current units and the whole buffer is redrawn.
        UpdateGraphRange();

        if (Parameter.IsOperationRecord)
        {
            ClearGraph();
            return;
        }

        this.CurrentAnalyzer.PressureUnit = Parameter.PressureUnit;
        this.CurrentAnalyzer.TemperatureUnit = Parameter.TemperatureUnit;
        this.CurrentAnalyzer.WeightUnit = Parameter.WeightUnit;
        this.CurrentAnalyzer.CapacityUnit = Parameter.CapacityUnit;
        DrawAllValue();
    }

    /// <summary>
    /// Clear graph.
    /// </summary>
    private void ClearGraph()
    {
        this.GraphControlModels.Iterate(x =>
        {
            x.ClearGraph();
        });
    }

    /// <summary>
    /// Update each control. 
    /// </summary>
    /// <param name="no"></param>
    private void UpdateControl(int no)
    {
        // Negative record numbers are ignored.
        if(no < 0)
        {
            return;
        }

        // A unit change starts a rebuild only if rebuildRunning moves from 0 to 1. While one
        // rebuild runs, later unit changes do not start another. The rebuild check runs in every
        // mode.
        if ((Parameter.TemperatureUnit != this.currentTemperatureUnit ||
            Parameter.PressureUnit != this.currentPressureUnit) &&
            Interlocked.CompareExchange(ref this.rebuildRunning, 1, 0) == 0)
        {
            // The returned task is discarded; ChangeIsBusyAsync handles its own exceptions.
            _ = ChangeIsBusyAsync();
        }

        if (!Parameter.IsOperationHistory)
        {
            return;
        }
        
        // Only history mode moves the overlay to the record and refreshes each label from the
        // graph at the same index.
        this.XValueOverlayValue.Value = no;
        this.XValueOverlayLabel.Value.Iterate((label, i) => 
        {
            label.Text.Value = this.GraphControlModels[i].GetOverlayText(no);
        });
    }

    /// <summary>
    /// Async change isbusy.
    /// </summary>
    /// <returns></returns>
    private async Task<bool> ChangeIsBusyAsync()
    {
        try
        {
           await Task.Run(() =>
            {
                Parameter.IsBusy.Value = true;
                
                // SelectedUnitChanged runs before UpdateRange, because UpdateRange stores the
                // current units. Storing them first would hide the change from the next
                // UpdateControl check before the graphs were redrawn.
                SelectedUnitChanged();
                UpdateRange();
                
                Parameter.IsBusy.Value = false;
            });
        }
        catch(Exception ex)
        {
            this.RaiseExceptionMessage(ex, "InformationMessage", true);
            // On failure the error is reported and IsBusy is cleared, because the assignment
            // inside the task was skipped.
            Parameter.IsBusy.Value = false;
        }
        finally
        {
            // Always clears the flag, so the next unit change can start a rebuild. The method
            // always returns true.
            Interlocked.Exchange(ref this.rebuildRunning, 0);
        }
        
        return true;
    }

    #endregion
}
