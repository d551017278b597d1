/*
 * Supplies a chart with its toolbar and carries out the toolbar's commands.
 * GetDesiredToolbarActions builds a tree of menu, header, separator, checkbox and radio
 * descriptors whose Name strings come from the constants below. It then walks that tree so each
 * checkbox and radio matches the layers and trend lines already on the chart. When a tool is used,
 * OnToolCommandExecuting switches on the same strings and routes to a handler that zooms, shows or
 * hides a user layer, adds or removes an automatic overlay, sets trend lines, hides or restores
 * axis gridlines, or captures an image. Chart-type specifics go through three lazily created
 * proxies, and gridline brushes and a pending copy command are kept in fields between calls.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Infragistics;
using Infragistics.Controls;
using Infragistics.Controls.Toolbar;

namespace Infragistics.Controls.Charts
{
    /// <summary>
    /// Implements the toolbar provider contract for a series viewer. One instance holds the axis
    /// brush map and the pending capture command, so those values carry over between the calls made
    /// on that instance.
    /// </summary>
    [TSImportModule("igniteui-core/type", "TypeRegistrar")]
    internal class DataChartToolbarProvider : IDataChartToolbarProvider
    {

        /// <summary>
        /// Backing field for the lazily created category-series proxy. It stays null until the
        /// property below is first read.
        /// </summary>
        private IHorizontalAnchoredCategorySeriesProxy _horizontalAnchoredCategorySeriesProxy;
        /// <summary>
        /// Gives the proxy used to match category series and to read and set their trend line and
        /// marker types. The first read creates it, and later reads return that same object, so
        /// code should go through this property rather than the field.
        /// </summary>
        protected IHorizontalAnchoredCategorySeriesProxy HorizontalAnchoredCategorySeriesProxy
        {
            get
            {
                if (_horizontalAnchoredCategorySeriesProxy == null)
                {
                    _horizontalAnchoredCategorySeriesProxy = new HorizontalAnchoredCategorySeriesProxy();
                }
                return _horizontalAnchoredCategorySeriesProxy;
            }
        }

        /// <summary>
        /// Returns true unconditionally, so every guard in this class that tests it passes and the
        /// category proxy is always consulted.
        /// </summary>
        private bool HasHorizontalAnchoredCategorySeriesProxy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Backing field for the financial price series proxy. It stays null until first use.
        /// </summary>
        private IFinancialPriceSeriesProxy _financialPriceSeriesProxy;
        /// <summary>
        /// Lazily creates and caches the proxy that matches financial price series and gets or sets
        /// their trend line type. The trend handlers use it alongside the category proxy.
        /// </summary>
        protected IFinancialPriceSeriesProxy FinancialPriceSeriesProxy
        {
            get
            {
                if (_financialPriceSeriesProxy == null)
                {
                    _financialPriceSeriesProxy = new FinancialPriceSeriesProxy();
                }
                return _financialPriceSeriesProxy;
            }
        }

        /// <summary>
        /// Always true, so this test never skips the financial branches in the trend code.
        /// </summary>
        private bool HasFinancialPriceSeriesProxy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Backing field for the annotation layer proxy. It is created on the first read of the
        /// property below.
        /// </summary>
        private IAnnotationLayerProxy _annotationLayerProxy;
        /// <summary>
        /// Lazily creates and caches the proxy that recognizes callout, final value, value and
        /// crosshair layers and creates new ones. Every layer lookup and every automatic layer
        /// factory in this class goes through it.
        /// </summary>
        protected IAnnotationLayerProxy AnnotationLayerProxy
        {
            get
            {
                if (_annotationLayerProxy == null)
                {
                    _annotationLayerProxy = new AnnotationLayerProxy();
                }
                return _annotationLayerProxy;
            }
        }

        /// <summary>
        /// Always true. ToggleAutomaticSeries checks it before adding a layer, so this check never
        /// blocks layer creation.
        /// </summary>
        private bool HasAnnotationLayerProxy
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Each constant below is used as the Name of a descriptor built in
        /// GetDesiredToolbarActions. The same value is the CommandId matched in
        /// OnToolCommandExecuting and the name matched in ConfigureActionState, so changing a value
        /// changes all three places at once.
        /// </summary>
        private const string ZoomReset = "ZoomReset";
        private const string ZoomMenu = "ZoomMenu";
        private const string ZoomHeader = "ZoomHeader";
        private const string ZoomIn = "ZoomIn";
        private const string ZoomOut = "ZoomOut";

        private const string AnalyzeMenu = "AnalyzeMenu";
        private const string AnalyzeHeader = "AnalyzeHeader";
        private const string AnalyzeHeaderSeparator = "AnalyzeHeaderSeparator";

        private const string LinesMenu = "LinesMenu";
        private const string LinesHeader = "LinesHeader";
        /// <summary>
        /// The value drops the Lines prefix, so the command id that arrives is MaxValue, not
        /// LinesMaxValue. The same holds for MinValue and Average.
        /// </summary>
        private const string LinesMaxValue = "MaxValue";
        private const string LinesMinValue = "MinValue";
        /// <summary>
        /// This value is also the visible title of the average checkbox, so renaming it changes
        /// that label too.
        /// </summary>
        private const string LinesAverage = "Average";
        private const string LinesMenuSeparator = "LinesMenuSeparator";

        private const string TrendsMenu = "TrendsMenu";
        private const string TrendsHeader = "TrendsHeader";
        private const string TrendsHeaderSeparator = "TrendsHeaderSeparator";
        /// <summary>
        /// The three fit names are also used as the radio titles in GetTrendsActions, so their text
        /// is shown to the user.
        /// </summary>
        private const string TrendsExponential = "Exponential";
        private const string TrendsLinear = "Linear";
        private const string TrendsLogarithmic = "Logarithmic";
        /// <summary>
        /// The user sees this radio labelled None; only its Name carries this string.
        /// </summary>
        private const string TrendsNoTrends = "NoTrends";

        private const string HelpersHeader = "HelpersHeader";
        private const string HelpersHeaderSeparator = "HelpersHeaderSeparator";
        /// <summary>
        /// The value is SeriesAvg, which is the command id the Series Average checkbox sends.
        /// </summary>
        private const string SeriesAverage = "SeriesAvg";
        private const string SeriesAverageSeparator = "SeriesAvgSeparator";

        private const string ValueLabelsMenu = "ValueLabelsMenu";
        private const string ValueLabelsHeader = "ValueLabelsHeader";
        private const string ShowValueLabels = "ShowValueLabels";
        private const string ShowLastValueLabel = "ShowLastValueLabel";

        private const string HelpersSectionSeparator = "HelpersSectionSeparator";
        private const string ShowGridlines = "ShowGridlines";
        private const string GridSeparator = "GridSeparator";
        private const string ShowCrosshairs = "ShowCrosshairs";

        private const string CopyMenu = "CopyMenu";
        private const string CopyHeader = "CopyHeader";
        private const string CopyAsImage = "CopyAsImage";
        private const string CopyAsTable = "CopyAsTable";

        /// <summary>
        /// Records the brush to put back on each category axis seen while gridlines were switched
        /// on. OnGridCommand hides only axes listed here and restores only from here, so an axis
        /// that was never recorded is left untouched by both paths.
        /// </summary>
        private FastIterationDictionary<Axis,Brush> _trackedAxis = new FastIterationDictionary<Axis, Brush>();

        public object Container
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the full toolbar tree for the given chart and returns its top-level items: reset,
        /// the zoom menu, the analyze menu and the copy menu, with separators between them.
        /// Submenus come from the Get...Actions helpers. A fresh tree is built on every call, and
        /// its checked states are filled in at the end from the chart's current layers.
        /// </summary>
        public ToolActionInfo[] GetDesiredToolbarActions(SeriesViewer target)
        {
            // Registration comes first, because every icon descriptor below refers to the
            // ChartToolbarIcons collection by name.
            DataChartToolbarIcons.Register();
            // Top-level reset button. Its Name routes to OnZoomResetCommand.
            var zoomReset = new ToolActionIconButtonInfo
            {
                Name = DataChartToolbarProvider.ZoomReset,
                IconName = "reset",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 24,
                Title = "Reset"
            };
            // Icon menu whose children are the zoom header and the zoom in and zoom out labels
            // returned by GetZoomActions.
            var zoomMenu = new ToolActionIconMenuInfo
            {
                Name = DataChartToolbarProvider.ZoomMenu,
                IconName = "zoomin",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Actions = this.GetZoomActions()
            };

            // The header and the separator after it open the analyze menu.
            var analyzeHeader = new ToolActionGroupHeaderInfo
            {
                Name = DataChartToolbarProvider.AnalyzeHeader,
                Title = "Analyze"
            };
            var analyzeHeaderSeparator = new ToolActionSeparatorInfo
            {
                Name = DataChartToolbarProvider.AnalyzeHeaderSeparator,
                IsGroupHeaderSeparator = true
            };

            // A label rather than a checkbox. No case in OnToolCommandExecuting matches LinesMenu,
            // so the label only holds its submenu; the max, min and average checkboxes inside it
            // are what send commands.
            var analyzeLinesMenu = new ToolActionLabelInfo
            {
                Name = DataChartToolbarProvider.LinesMenu,
                Title = "Lines" ,
                IconName = "analyze-lines",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Actions = this.GetLinesActions(),
            };
            var analyzeMenuLinesSeparator = new ToolActionSeparatorInfo
            {
                Name = DataChartToolbarProvider.LinesMenuSeparator
            };

            // Holds the trends radio group. As with the lines label, its own Name is not a command
            // id handled by OnToolCommandExecuting.
            var analyzeTrendsMenu = new ToolActionLabelInfo
            {
                Name = DataChartToolbarProvider.TrendsMenu,
                Title = "Trends",
                IconName = "analyze-trends",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Actions = this.GetTrendsActions()
            };

            var analyzeHelpersHeader = new ToolActionGroupHeaderInfo
            {
                Name = DataChartToolbarProvider.HelpersHeader,
                Title = "Helpers"
            };
            var analyzeHelpersHeaderSeparator = new ToolActionSeparatorInfo
            {
                Name = DataChartToolbarProvider.HelpersHeaderSeparator,
                IsGroupHeaderSeparator = true
            };
            // ConfigureActionState reads this checkbox's state from a value layer in Average mode.
            // Its command toggles that layer through OnSeriesAvgCommand.
            var analyzeSeriesAvg = new ToolActionCheckboxInfo
            {
                Name = DataChartToolbarProvider.SeriesAverage,
                Title = "Series Average",
                IconName = "analyze-seriesavg", 
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
            };
            var analyzeSeriesAvgSeparator = new ToolActionSeparatorInfo
            {
                Name = DataChartToolbarProvider.SeriesAverageSeparator
            };
            // Label that opens the show value labels and show last value label checkboxes.
            var analyzeValueLabelsMenu = new ToolActionLabelInfo
            {
                Name = DataChartToolbarProvider.ValueLabelsMenu,
                Title = "Value Labels",
                IconName = "analyze-valuelabels",
                IconCollectionName = "ChartToolbarIcons",
                Actions = this.GetValueLabelsActions(target),
                IconWidth = 24, 
                IconHeight = 24
                
            };
            // Separator ending the helpers group. Its size is 10 converted by
            // DeviceUtils.ToPixelUnits instead of the default.
            var analyzeSection = new ToolActionSeparatorInfo {
                Name = DataChartToolbarProvider.HelpersSectionSeparator,
                Size = DeviceUtils.ToPixelUnits(10)
            };
            // Grid checkbox. ConfigureActionState has no case for ShowGridlines, so its checked
            // state is not read back from the axes when the tree is built.
            var analyzeShowGridlines = new ToolActionCheckboxInfo
            {
                Name = DataChartToolbarProvider.ShowGridlines,
                Title = "Grid",
                IconName = "analyze-grid",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
            };
            var analyzeGridSeparator = new ToolActionSeparatorInfo
            {
                Name = DataChartToolbarProvider.GridSeparator
            };
            // Crosshairs checkbox. It is checked at build time only when a visible crosshair layer
            // exists.
            var analyzeShowCrosshairs = new ToolActionCheckboxInfo
            {
                Name = DataChartToolbarProvider.ShowCrosshairs,
                Title = "Crosshairs",
                IconName = "analyze-crosshairs",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
            };
            // The array lists headers, separators and items in sequence. The separators divide
            // items only by their position in this array.
            var analyzeMenu = new ToolActionIconMenuInfo
            {
                Name = DataChartToolbarProvider.AnalyzeMenu,
                IconName = "analyze",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Actions = new ToolActionInfo[] { 
                    analyzeHeader,
                    analyzeHeaderSeparator,
                    analyzeLinesMenu,
                    analyzeMenuLinesSeparator,
                    analyzeTrendsMenu,
                    analyzeHelpersHeader,
                    analyzeHelpersHeaderSeparator,
                    analyzeSeriesAvg,
                    analyzeSeriesAvgSeparator,
                    analyzeValueLabelsMenu,
                    analyzeSection,
                    analyzeShowGridlines,
                    analyzeGridSeparator,
                    analyzeShowCrosshairs
                }
            };

            var copyHeader = new ToolActionGroupHeaderInfo
            {
                Name = DataChartToolbarProvider.CopyHeader,
                Title = "Copy..."
            };
            // CloseOnExecute is set only on this item, which is the one whose command finishes
            // asynchronously through OnCopyAsImage.
            var copyImage = new ToolActionLabelInfo
            {
                Name = DataChartToolbarProvider.CopyAsImage,
                Title = "As Image",
                IconName = "copy-image", 
                IconCollectionName = "ChartToolbarIcons",
                CloseOnExecute = true,
            };
            var copyTable = new ToolActionLabelInfo
            {
                Name = DataChartToolbarProvider.CopyAsTable,
                Title = "Table Data",
                IconName = "copy-table", 
                IconCollectionName = "ChartToolbarIcons",
            };
            var copyMenu = new ToolActionIconMenuInfo
            {
                Name = DataChartToolbarProvider.CopyMenu,
                IconName = "copy",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 24,
                Actions = new ToolActionInfo[]
                {
                    copyHeader,
                    copyImage                   
                }
            };

            // Top-level items. The two separators here are named inline and have no constants.
            ToolActionInfo[] actions = new ToolActionInfo[]
            {
                zoomReset, 
                zoomMenu,
                new ToolActionSeparatorInfo { Name = "ZoomMenuSeparator" },   
                analyzeMenu,
                new ToolActionSeparatorInfo { Name = "AnalyzeMenuSeparator" },
                copyMenu
            };

            // ConfigureActionState recurses into Actions, so the nested checkboxes and radios in
            // every submenu also get their state.
            foreach (ToolActionInfo current in actions)
            {
                this.ConfigureActionState(target, current);
            }
            return actions;
        }

        /// <summary>
        /// Sets IsChecked on one descriptor, after first doing so on all of its descendants, depth
        /// first. Descriptors are matched by Name only, and each matched case casts without
        /// checking. Any descriptor given one of these names must therefore be a checkbox, or a
        /// radio for the trend names, or the cast throws. Names with no case, such as menus,
        /// headers and separators, keep their built state.
        /// </summary>
        private void ConfigureActionState(SeriesViewer target, ToolActionInfo info)
        {           
            // Null or empty Actions marks a leaf. Children are handled before the parent's own
            // switch; no case here depends on that order, because each case reads only the chart.
            if (info.Actions != null && info.Actions.Length > 0)
            {
                for (int i = 0; i < info.Actions.Length; i++)
                {
                    this.ConfigureActionState(target, info.Actions[i]);
                }
            }
            switch (info.Name)
            {
                // Checked only when a callout layer with auto callout behavior exists and is
                // Visible. A collapsed layer leaves the box unchecked.
                case ShowValueLabels:
                    {
                        var actionCheckbox = (ToolActionCheckboxInfo)info;
                        Series series = this.DoesChartHaveCalloutLayer(target);
                        actionCheckbox.IsChecked = (series != null && series.Visibility == Visibility.Visible);
                        break;
                    }
                // The final value layer follows the same visibility rule, and its lookup applies
                // no further mode test.
                case ShowLastValueLabel:
                    {
                        var actionCheckbox = (ToolActionCheckboxInfo)info;
                        Series series = this.DoesChartHaveFinalValueLayer(target);
                        actionCheckbox.IsChecked = (series != null && series.Visibility == Visibility.Visible);
                        break;
                    }
                // Each category or financial series that a proxy matches overwrites IsChecked, so
                // with several such series the last one in target.Series decides. If no series
                // matches, IsChecked keeps its built value.
                case TrendsLinear:
                    {
                        var actionRadio = (ToolActionRadioInfo)info;
                        foreach (Series current in target.Series)
                        {
                            if (current.IsCategory)
                            {
                                if (this.HasHorizontalAnchoredCategorySeriesProxy && this.HorizontalAnchoredCategorySeriesProxy.MatchesType(current))
                                {
                                    actionRadio.IsChecked = (
                                        this.HorizontalAnchoredCategorySeriesProxy.GetTrendLineType(current) == TrendLineType.LinearFit);
                                }
                            }
                            else if (current.IsFinancialSeries)
                            {
                                if ((this.HasFinancialPriceSeriesProxy && this.FinancialPriceSeriesProxy.MatchesType(current)))
                                {
                                    actionRadio.IsChecked = (this.FinancialPriceSeriesProxy.GetTrendLineType(current) == TrendLineType.LinearFit);
                                }
                            }
                        }
                       
                        break;
                    }
                // Same last-match rule as the linear case, tested against ExponentialFit.
                case TrendsExponential:
                    {
                        var actionRadio = (ToolActionRadioInfo)info;
                        foreach (Series current in target.Series)
                        {
                            if (current.IsCategory)
                            {
                                if (this.HasHorizontalAnchoredCategorySeriesProxy && this.HorizontalAnchoredCategorySeriesProxy.MatchesType(current))
                                {

                                    actionRadio.IsChecked = (
                                        this.HorizontalAnchoredCategorySeriesProxy.GetTrendLineType(current) == TrendLineType.ExponentialFit);
                                }
                            }
                            else if (current.IsFinancialSeries)
                            {
                                if ((this.HasFinancialPriceSeriesProxy && this.FinancialPriceSeriesProxy.MatchesType(current)))
                                {
                                    actionRadio.IsChecked = (
                                        this.FinancialPriceSeriesProxy.GetTrendLineType(current) == TrendLineType.ExponentialFit);
                                }
                            }
                        }
                      
                        break;
                    }
                // Same last-match rule, tested against LogarithmicFit.
                case TrendsLogarithmic:
                    {
                        var actionRadio = (ToolActionRadioInfo)info;
                        foreach (Series current in target.Series)
                        {
                            if (current.IsCategory)
                            {
                                if (this.HasHorizontalAnchoredCategorySeriesProxy && this.HorizontalAnchoredCategorySeriesProxy.MatchesType(current))
                                {

                                    actionRadio.IsChecked = (
                                        this.HorizontalAnchoredCategorySeriesProxy.GetTrendLineType(current) == TrendLineType.LogarithmicFit);
                                }
                            }
                            else if (current.IsFinancialSeries)
                            {
                                if ((this.HasFinancialPriceSeriesProxy && this.FinancialPriceSeriesProxy.MatchesType(current)))
                                {
                                    actionRadio.IsChecked = (
                                        this.FinancialPriceSeriesProxy.GetTrendLineType(current) == TrendLineType.LogarithmicFit);
                                }
                            }
                        }
                       
                        break;
                    }
                // Checked only when every series that is not an annotation layer is a matched
                // category or financial series with no trend line. Example: with three series, two
                // matched category series at TrendLineType.None and one annotation layer,
                // totalCount drops from 3 to 2 and count reaches 2, so the radio is checked. If
                // one category series had LinearFit, count would be 1 and the radio would be
                // unchecked.
                case TrendsNoTrends:
                    {
                        var actionRadio = (ToolActionRadioInfo)info;
                        int count = 0;
                        // Starts from every series, annotation layers included; the loop reduces
                        // it.
                        int totalCount = target.Series.Count;
                        foreach (Series current in target.Series)
                        {
                            if (current.IsCategory)
                            {
                                if (this.HasHorizontalAnchoredCategorySeriesProxy && this.HorizontalAnchoredCategorySeriesProxy.MatchesType(current))
                                {

                                    if (this.HorizontalAnchoredCategorySeriesProxy.GetTrendLineType(current) == TrendLineType.None)
                                    {
                                        count++;
                                    }
                                }
                            }
                            else if (current.IsFinancialSeries)
                            {
                                if ((this.HasFinancialPriceSeriesProxy && this.FinancialPriceSeriesProxy.MatchesType(current)))
                                {
                                    if ((this.FinancialPriceSeriesProxy.GetTrendLineType(current) == TrendLineType.None))
                                    {
                                        count++;
                                    }
                                }
                            }
                            else if (current.IsAnnotationLayer)
                            {
                                // Annotation layers are taken out of the total, so overlays do not
                                // count against None. Any other series that the proxies do not
                                // match, including a category series of another type, stays in the
                                // total without adding to count, which leaves the radio unchecked.
                                totalCount--;
                            }
                        }
                        actionRadio.IsChecked = (count == totalCount);
                        break;
                    }
                // Each value layer lookup passes a mode, so min, max, global average and series
                // average each map to their own layer. Only the first layer with that mode is
                // tested for visibility.
                case LinesMinValue:
                    {
                        var actionCheckbox = (ToolActionCheckboxInfo)info;
                        Series series = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalMinimum);
                        actionCheckbox.IsChecked = (series != null && series.Visibility == Visibility.Visible);
                        break;
                    }
                case LinesMaxValue:
                    {
                        var actionCheckbox = (ToolActionCheckboxInfo)info;
                        Series series = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalMaximum);
                        actionCheckbox.IsChecked = (series != null && series.Visibility == Visibility.Visible);
                        break;
                    }
                case LinesAverage:
                    {
                        var actionCheckbox = (ToolActionCheckboxInfo)info;

                        Series series = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalAverage);
                        actionCheckbox.IsChecked = (series != null && series.Visibility == Visibility.Visible);
                        break;
                    }
                case ShowCrosshairs:
                    {
                        var actionCheckbox = (ToolActionCheckboxInfo)info;

                        Series series = this.DoesChartHaveCrosshairLayer(target);
                        actionCheckbox.IsChecked = (series != null && series.Visibility == Visibility.Visible);
                        break;
                    }
                // Average mode is distinct from the GlobalAverage used by the Lines Average
                // checkbox, so the two checkboxes follow different layers.
                case SeriesAverage:
                    {
                        var actionCheckbox = (ToolActionCheckboxInfo)info;
                        Series series = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.Average);
                        actionCheckbox.IsChecked = (series != null && series.Visibility == Visibility.Visible);
                        break;
                    }
            }
        }
      
        /// <summary>
        /// Builds the three zoom entries fresh on each call. Zoom in and zoom out are labels whose
        /// Names route straight to the zoom handlers.
        /// </summary>
        private ToolActionInfo[] GetZoomActions()
        {
            var zoomHeader = new ToolActionGroupHeaderInfo
            {
                Name = DataChartToolbarProvider.ZoomHeader,
                Title = "Zoom"
            };

            var zoomIn = new ToolActionLabelInfo
            {
                Name = DataChartToolbarProvider.ZoomIn,
                IconName = "zoomin",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Title = "Zoom In"
            };
            var zoomOut = new ToolActionLabelInfo
            {
                Name = DataChartToolbarProvider.ZoomOut,
                IconName = "zoomout",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Title = "Zoom Out"
            };

            var zoomActions = new ToolActionInfo[]
            {
                zoomHeader,
                zoomIn,
                zoomOut
            };
            return zoomActions;
        }
        
        /// <summary>
        /// Builds the Lines submenu. Its three checkboxes map to value layers in GlobalMaximum,
        /// GlobalMinimum and GlobalAverage mode, both in ConfigureActionState and in the matching
        /// value command handlers.
        /// </summary>
        private ToolActionInfo[] GetLinesActions()
        {
            var linesHeader = new ToolActionGroupHeaderInfo
            {
                Name = DataChartToolbarProvider.LinesHeader,
                Title = "Lines"
            };

            // This separator has no Name, so it matches no case in either switch.
            var linesHeaderSeparator = new ToolActionSeparatorInfo
            {
                IsGroupHeaderSeparator = true
            };

            var linesMaxValue = new ToolActionCheckboxInfo
            {
                Name = DataChartToolbarProvider.LinesMaxValue,
                Title = "Max value",
                IconName = "analyze-lines-maxvalue",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
            };

            var linesMinValue = new ToolActionCheckboxInfo
            {
                Name = DataChartToolbarProvider.LinesMinValue,
                Title = "Min value",
                IconName = "analyze-lines-minvalue",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
            };

            // The Title reuses the constant, so the label reads Average.
            var linesAverage = new ToolActionCheckboxInfo
            {
                Name = DataChartToolbarProvider.LinesAverage,
                Title = DataChartToolbarProvider.LinesAverage,
                IconName = "analyze-seriesavg",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
            };

            return new ToolActionInfo[]
            {
                linesHeader,
                linesHeaderSeparator,
                linesMaxValue,
                linesMinValue,
                linesAverage
            };
        }

        /// <summary>
        /// Builds the Trends radio group. All four radios share the trends Channel, and their Names
        /// are the command ids for the matching trend handlers.
        /// </summary>
        private ToolActionInfo[] GetTrendsActions()
        {
            var trendsHeader = new ToolActionGroupHeaderInfo
            {
                Name = DataChartToolbarProvider.TrendsHeader,
                Title = "Trends",
            };

            var trendsHeaderSeparator = new ToolActionSeparatorInfo
            {
                Name = DataChartToolbarProvider.TrendsHeaderSeparator,
                IsGroupHeaderSeparator = true
            };

            var ToolActionExponential = new ToolActionRadioInfo
            {
                Name = DataChartToolbarProvider.TrendsExponential,
                Title = DataChartToolbarProvider.TrendsExponential,
                IconName = "analyze-trends-exp",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Channel = "trends"
            };

            var ToolActionLinear = new ToolActionRadioInfo
            {
                Name = DataChartToolbarProvider.TrendsLinear,
                Title = DataChartToolbarProvider.TrendsLinear,
                IconName = "analyze-trends-trendline",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Channel = "trends"
            };

            var ToolActionlogarithmic = new ToolActionRadioInfo
            {
                Name = DataChartToolbarProvider.TrendsLogarithmic,
                Title = DataChartToolbarProvider.TrendsLogarithmic,
                IconName = "analyze-trends-log",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Channel = "trends"
            };

            // The None radio has no icon collection and uses the ig-NoIcon name instead of a chart
            // icon.
            var ToolActionNoTrends = new ToolActionRadioInfo
            {
                Name = DataChartToolbarProvider.TrendsNoTrends,
                Title = "None",
                Channel = "trends",
                IconName = "ig-NoIcon"
            };

            return new ToolActionInfo[]
            {
                trendsHeader,
                trendsHeaderSeparator,
                ToolActionExponential,
                ToolActionLinear,
                ToolActionlogarithmic,
                ToolActionNoTrends
            };
        }

        /// <summary>
        /// Builds a time highlight radio group on the time channel. None of its Names appear as
        /// cases in ConfigureActionState or OnToolCommandExecuting.
        /// </summary>
        private ToolActionInfo[] GetTPHActions()
        {
            var timeHighlightHeader = new ToolActionGroupHeaderInfo
            {
                Name = "TimePeriodHighlightHeader",
                Title = "TIME HIGHLIGHT"
            };

            var timeHighlightHeaderSeparator = new ToolActionSeparatorInfo
            {
                IsGroupHeaderSeparator = true
            };

            var radioQuarters = new ToolActionRadioInfo
            {
                Channel = "time",
                Name = "Quarters",
                Title = "Quarters"
            };

            var radioSeasons = new ToolActionRadioInfo
            {
                Channel = "time",
                Name = "Seasons",
                Title = "Seasons"
            };

            var radioWeekends = new ToolActionRadioInfo
            {
                Channel = "time",
                Name = "Weekends",
                Title = "Weekends"
            };

            var radioWorkdays = new ToolActionRadioInfo
            {
                Channel = "time",
                Name = "WorkDays",
                Title = "Work days"
            };

            return new ToolActionInfo[]
            {
                timeHighlightHeader,
                timeHighlightHeaderSeparator,
                radioQuarters,
                radioSeasons,
                radioWeekends,
                radioWorkdays
            };
        }

        /// <summary>
        /// Builds the value labels submenu, whose two checkboxes toggle a callout layer and a final
        /// value layer.
        /// </summary>
        private ToolActionInfo[] GetValueLabelsActions(SeriesViewer chart)
        {
            var valueLabelsHeader = new ToolActionGroupHeaderInfo
            {
                Name = DataChartToolbarProvider.ValueLabelsHeader,
                Title = "Value Labels"
            };
            var valueLabelsHeaderSeparator = new ToolActionSeparatorInfo
            {
                IsGroupHeaderSeparator = true
            };
            var showValueLabels = new ToolActionCheckboxInfo
            {
                Name = DataChartToolbarProvider.ShowValueLabels,
                Title = "Show Value Labels",
                IconName = "analyze-valuelabels",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 24
            };
            var showLastValueLabel = new ToolActionCheckboxInfo
            {
                Name = DataChartToolbarProvider.ShowLastValueLabel,
                Title = "Show Last Value Label",
                IconName = "analyze-valuelabels-showlast",
                IconCollectionName = "ChartToolbarIcons"
            };

            return new ToolActionInfo[]
            {
                valueLabelsHeader,
                valueLabelsHeaderSeparator,
                showValueLabels,
                showLastValueLabel
            };
        }

        /// <summary>
        /// Returns the first callout layer whose auto callout behavior is on, or null. A callout
        /// layer with that behavior off counts as absent, so OnShowValueLabels goes on to the
        /// automatic overlay path instead.
        /// </summary>
        private Series DoesChartHaveCalloutLayer(SeriesViewer chart)
        {
            foreach (Series current in chart.Series)
            {
                if (this.AnnotationLayerProxy.IsCalloutLayer(current) && this.AnnotationLayerProxy.GetIsAutoCalloutBehaviorEnabled(current))
                {
                    return current;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first final value layer in the chart's series, or null. Callers both read
        /// and toggle its visibility.
        /// </summary>
        private Series DoesChartHaveFinalValueLayer(SeriesViewer chart)
        {
            foreach (Series current in chart.Series)
            {
                if (this.AnnotationLayerProxy.IsFinalValueLayer(current))
                {
                    return current;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first value layer whose mode equals valueMode, or null. If a chart has two
        /// layers in the same mode, only the first is ever read or toggled.
        /// </summary>
        private Series DoesChartHaveValueLayer(SeriesViewer chart, ValueLayerValueMode valueMode)
        {
            foreach (Series current in chart.Series)
            {
                if (this.AnnotationLayerProxy.IsValueLayer(current) && this.AnnotationLayerProxy.GetValueMode(current) == valueMode)
                {
                    return current;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first crosshair layer, or null, with no further setting tested.
        /// </summary>
        private Series DoesChartHaveCrosshairLayer(SeriesViewer chart)
        {
            foreach (Series current in chart.Series)
            {
                if (this.AnnotationLayerProxy.IsCrosshairLayer(current))
                {
                    return current;
                }
            }
            return null;
        }

        /// <summary>
        /// Routes a toolbar command to its handler by CommandId, using the same constants as the
        /// descriptor Names. Every id returns Executed except CopyAsImage, which returns
        /// ExecutedAndPending; its result arrives later through OnImageCaptured and the chart's
        /// CommandCompleted callback.
        /// </summary>
        public ToolCommandExecutionState OnToolCommandExecuting(SeriesViewer target, ToolCommand command)
        {
            switch (command.CommandId)
            {
                case DataChartToolbarProvider.ZoomReset:
                    this.OnZoomResetCommand(target, command);
                    break;

                case DataChartToolbarProvider.ZoomIn:
                    this.OnZoomInCommand(target, command);
                    break;

                case DataChartToolbarProvider.ZoomOut:
                    this.OnZoomOutCommand(target, command);
                    break;

                case DataChartToolbarProvider.ShowCrosshairs:
                    this.OnCrosshairsCommand(target, command);
                    break;

                case DataChartToolbarProvider.ShowGridlines:
                    this.OnGridCommand(target, command);
                    break;

                case DataChartToolbarProvider.LinesMaxValue:
                    this.OnMaxValueCommand(target, command);
                    break;

                case DataChartToolbarProvider.LinesMinValue:
                    this.OnMinValueCommand(target, command);
                    break;

                case DataChartToolbarProvider.LinesAverage:
                    this.OnAvgValueCommand(target, command);
                    break;

                case DataChartToolbarProvider.TrendsExponential:
                    this.OnExponentialCommand(target, command);
                    break;

                case DataChartToolbarProvider.TrendsLinear:
                    this.OnLinearCommand(target, command);
                    break;

                case DataChartToolbarProvider.TrendsLogarithmic:
                    this.OnLogarithmicCommand(target, command);
                    break;

                case DataChartToolbarProvider.TrendsNoTrends:
                    this.OnNoTrendsCommand(target, command);
                    break;

                case DataChartToolbarProvider.SeriesAverage:
                    this.OnSeriesAvgCommand(target, command);
                    break;

                case DataChartToolbarProvider.ShowValueLabels:
                    this.OnShowValueLabels(target, command);
                    break;

                case DataChartToolbarProvider.ShowLastValueLabel:
                    this.OnShowLastValueLabel(target, command);
                    break;

                case DataChartToolbarProvider.CopyAsImage:
                    this.OnCopyAsImage(target, command);
                    return ToolCommandExecutionState.ExecutedAndPending;
            }
            // Unknown ids, including menu and header names, also land here and report Executed
            // without doing anything.
            return ToolCommandExecutionState.Executed;
        }

        /// <summary>
        /// Returns the command's IsChecked argument, but only when the command id equals
        /// desiredCommand. A different id, or a command with no IsChecked argument, gives false.
        /// The value is unboxed with a cast, so an IsChecked value that is not a bool throws.
        /// </summary>
        private bool IsCommandEnabled(ToolCommand command, string desiredCommand)
        {
            if (command.CommandId == desiredCommand)
            {
                foreach (ToolCommandArgument current in command.ArgumentsList)
                {
                    if (current.ArgumentName == "IsChecked")
                    {
                        return (bool)current.Value;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Toggles crosshairs. A crosshair layer already in the chart's series and not made by the
        /// toolbar is shown or hidden directly. Otherwise the checkbox state adds or removes an
        /// automatic crosshair overlay that also draws crosshairs on the axes.
        /// </summary>
        private void OnCrosshairsCommand(SeriesViewer target, ToolCommand command)
        {
            Series series = this.DoesChartHaveCrosshairLayer(target);
            // True means a user layer existed and its visibility was flipped, so no automatic
            // layer is added or removed.
            if (this.ToggleSeriesIfNotAutomaticSeries(target, series))
            {
                return;
            }
            this.ToggleAutomaticSeries(target, command, DataChartToolbarProvider.ShowCrosshairs, 
                                       AutomaticSeriesPurpose.ToolbarCrosshairs, delegate
            {
                // Runs only when a new overlay is being added. The layer is wrapped with the
                // crosshairs purpose so that a later unchecked command can find and remove it by
                // that purpose.
                Series cross = (Series)this.AnnotationLayerProxy.CreateCrosshairLayer();
                this.AnnotationLayerProxy.SetCrosshairOnAxesEnabled(cross, true);
                return new AutomaticSeriesRequest
                {
                    Purpose = AutomaticSeriesPurpose.ToolbarCrosshairs,
                    IsOverlay = true,
                    Series = cross
                };
            });
        }

        /// <summary>
        /// Hides or restores major gridlines. When unchecked, every recorded axis that currently
        /// resolves a major stroke gets a fully transparent brush. When checked, recorded axes get
        /// their saved brush back, and unrecorded category axes are recorded, using the chart
        /// default when they have no brush. Non-category axes are never recorded and so never
        /// change.
        /// </summary>
        private void OnGridCommand(SeriesViewer target, ToolCommand command)
        {
            if (!this.IsCommandEnabled(command, DataChartToolbarProvider.ShowGridlines))
            {
                for (int i = 0; i < _trackedAxis.KeyList.Count; i++)
                {
                    Axis axis = _trackedAxis.KeyList[i];
                    // Axes with no resolved major stroke have no gridlines to hide and are
                    // skipped.
                    if (axis.ActualMajorStroke != null)
                    {
                        // The transparent brush hides the lines, while the real brush stays saved
                        // in _trackedAxis for the checked path to put back.
                        axis.MajorStroke = BrushUtil.FromArgb(0,0,0,0);
                    }
                }
            }
            else
            {
                // The cast uses as, so checking the box leaves any target that is not a
                // XamDataChart unchanged.
                XamDataChart chart = target as XamDataChart;
                if (chart != null)
                {
                    for (int i = 0; i < chart.Axes.Count; i++)
                    {
                        Axis axis = chart.Axes[i];
                        if (_trackedAxis.ContainsKey(axis))
                        {
                            // A recorded axis gets the brush stored when it was first seen, even
                            // if its MajorStroke was changed since then.
                            axis.MajorStroke = _trackedAxis[axis];
                        }
                        else
                        {
                            if (axis.IsCategory)
                            {
                                if (axis.MajorStroke == null)
                                {
                                    // A category axis with no brush of its own is given the chart
                                    // default, and that default is recorded, so later hides and
                                    // restores go through it.
                                    axis.MajorStroke = chart.DefaultAxisMajorStroke;
                                    _trackedAxis.Add(axis, chart.DefaultAxisMajorStroke);
                                }
                                else
                                {
                                    // An axis that already has a brush keeps it on screen; the
                                    // brush is only recorded for later restores.
                                    _trackedAxis.Add(axis, axis.MajorStroke);
                                }
                            }
                        }
                    }
                }

                
            }
        }
        /// <summary>
        /// Applies ExponentialFit to every matched category and financial series, but only when the
        /// command carries IsChecked true. An unchecked command changes nothing here; trend lines
        /// are cleared by the None radio's handler.
        /// </summary>
        private void OnExponentialCommand(SeriesViewer target, ToolCommand command)
        {
            if (!this.HasHorizontalAnchoredCategorySeriesProxy)
            {
                return;
            }
            if (this.IsCommandEnabled(command, DataChartToolbarProvider.TrendsExponential))
            {
                foreach (Series current in target.Series)
                {
                    if (current.IsCategory)
                    {
                        if (this.HasHorizontalAnchoredCategorySeriesProxy && this.HorizontalAnchoredCategorySeriesProxy.MatchesType(current))
                        {
                            this.HorizontalAnchoredCategorySeriesProxy.SetTrendLineType(current, TrendLineType.ExponentialFit);
                        }
                    }
                    else if (current.IsFinancialSeries)
                    {
                        if (this.HasFinancialPriceSeriesProxy && this.FinancialPriceSeriesProxy.MatchesType(current))
                        {
                            this.FinancialPriceSeriesProxy.SetTrendLineType(current, TrendLineType.ExponentialFit);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the exponential handler, with LinearFit.
        /// </summary>
        private void OnLinearCommand(SeriesViewer target, ToolCommand command)
        {
            if (!this.HasHorizontalAnchoredCategorySeriesProxy)
            {
                return;
            }
            if (this.IsCommandEnabled(command, DataChartToolbarProvider.TrendsLinear))
            {
                foreach (Series current in target.Series)
                {
                    if (current.IsCategory)
                    {
                        if (this.HasHorizontalAnchoredCategorySeriesProxy && this.HorizontalAnchoredCategorySeriesProxy.MatchesType(current))
                        {
                            this.HorizontalAnchoredCategorySeriesProxy.SetTrendLineType(current, TrendLineType.LinearFit);
                        }
                    }
                    else if (current.IsFinancialSeries)
                    {
                        if (this.HasFinancialPriceSeriesProxy && this.FinancialPriceSeriesProxy.MatchesType(current))
                        {
                            this.FinancialPriceSeriesProxy.SetTrendLineType(current, TrendLineType.LinearFit);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern, with LogarithmicFit.
        /// </summary>
        private void OnLogarithmicCommand(SeriesViewer target, ToolCommand command)
        {
            if (this.IsCommandEnabled(command, DataChartToolbarProvider.TrendsLogarithmic))
            {
                foreach (Series current in target.Series)
                {
                    if (current.IsCategory)
                    {
                        if (this.HasHorizontalAnchoredCategorySeriesProxy && this.HorizontalAnchoredCategorySeriesProxy.MatchesType(current))
                        {
                            this.HorizontalAnchoredCategorySeriesProxy.SetTrendLineType(current, TrendLineType.LogarithmicFit);
                        }
                    }
                    else if (current.IsFinancialSeries)
                    {
                        if (this.HasFinancialPriceSeriesProxy && this.FinancialPriceSeriesProxy.MatchesType(current))
                        {
                            this.FinancialPriceSeriesProxy.SetTrendLineType(current, TrendLineType.LogarithmicFit);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the None radio is checked, sets TrendLineType.None on every matched category and
        /// financial series; other series are not touched.
        /// </summary>
        private void OnNoTrendsCommand(SeriesViewer target, ToolCommand command)
        {
            if (this.IsCommandEnabled(command, DataChartToolbarProvider.TrendsNoTrends))
            {
                foreach (Series current in target.Series)
                {
                    if (current.IsCategory)
                    {
                        if (this.HasHorizontalAnchoredCategorySeriesProxy && this.HorizontalAnchoredCategorySeriesProxy.MatchesType(current))
                        {
                            this.HorizontalAnchoredCategorySeriesProxy.SetTrendLineType(current, TrendLineType.None);
                        }
                    }
                    else if (current.IsFinancialSeries)
                    {
                        if (this.HasFinancialPriceSeriesProxy && this.FinancialPriceSeriesProxy.MatchesType(current))
                        {
                            this.FinancialPriceSeriesProxy.SetTrendLineType(current, TrendLineType.None);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shared add or remove step for toolbar overlays, keyed by purpose. When checked and no
        /// request with that purpose exists, the factory is called once and its request is added.
        /// When unchecked and one exists, the requests with that purpose are removed. A repeated
        /// checked command finds the purpose already present and adds nothing, and a null factory
        /// adds nothing.
        /// </summary>
        private void ToggleAutomaticSeries(SeriesViewer target, ToolCommand command, string argumentName, AutomaticSeriesPurpose purpose, Func<AutomaticSeriesRequest> createSeries)
        {
            // argumentName is compared with the command id, so callers pass the same constant the
            // command was routed on. A mismatch reads as unchecked and leads to removal.
            bool isChecked = this.IsCommandEnabled(command, argumentName);
            AutomaticSeriesManager manager = target.GetAutomaticSeriesManager(target);
            if (isChecked && !manager.HasPurpose(purpose) && this.HasAnnotationLayerProxy && createSeries != null)
            {
                // The factory runs only here, so its side effects, such as marker or axis changes,
                // happen only when an overlay is actually added.
                manager.AutomaticSeries.Add(createSeries());
            }
            if (!isChecked && manager.HasPurpose(purpose))
            {
                manager.RemoveRequestsWithPurpose(purpose);
            }
        }

        /// <summary>
        /// Max value line. A user GlobalMaximum value layer is shown or hidden; otherwise a toolbar
        /// overlay is added or removed. The overlay has an opaque solid brush and shows its value
        /// on the axis.
        /// </summary>
        private void OnMaxValueCommand(SeriesViewer target, ToolCommand command)
        {
            Series series = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalMaximum);
            if ((series != null) &&
                this.AnnotationLayerProxy.GetValueMode(series) == ValueLayerValueMode.GlobalMaximum &&
                this.ToggleSeriesIfNotAutomaticSeries(target, series))
            {
                return;
            }

            this.ToggleAutomaticSeries(target, command, DataChartToolbarProvider.LinesMaxValue,
                                       AutomaticSeriesPurpose.ToolbarMaxValueLayer, delegate
                {
                    // Built only when adding: a value layer in GlobalMaximum mode with the axis
                    // annotation turned on, tagged with the max value purpose.
                    Series layer = (Series)this.AnnotationLayerProxy.CreateValueLayer();
                    this.AnnotationLayerProxy.SetValueMode(layer, ValueLayerValueMode.GlobalMaximum);
                    this.AnnotationLayerProxy.SetValueAxisAnnotationEnabled(layer, true);
                    this.AnnotationLayerProxy.SetBrush(layer, new SolidColorBrush(Color.FromArgb(255, 99, 208, 0)));
                    return new AutomaticSeriesRequest
                    {
                        Purpose = AutomaticSeriesPurpose.ToolbarMaxValueLayer,
                        IsOverlay = true,
                        Series = layer
                    };
                });
        }

        /// <summary>
        /// Min value line. The flow is the same as the max handler, with GlobalMinimum and its own
        /// purpose and brush.
        /// </summary>
        private void OnMinValueCommand(SeriesViewer target, ToolCommand command)
        {
            Series series = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalMinimum);
            if ((series != null) &&
                this.ToggleSeriesIfNotAutomaticSeries(target, series))
            {
                return;
            }

            this.ToggleAutomaticSeries(target, command, DataChartToolbarProvider.LinesMinValue, 
                                       AutomaticSeriesPurpose.ToolbarMinValueLayer, delegate
            {
                Series layer = (Series)this.AnnotationLayerProxy.CreateValueLayer();
                this.AnnotationLayerProxy.SetValueMode(layer, ValueLayerValueMode.GlobalMinimum);
                this.AnnotationLayerProxy.SetValueAxisAnnotationEnabled(layer, true);
                this.AnnotationLayerProxy.SetBrush(layer, new SolidColorBrush(Color.FromArgb(255, 246, 93, 80)));
                return new AutomaticSeriesRequest
                {
                    Purpose = AutomaticSeriesPurpose.ToolbarMinValueLayer,
                    IsOverlay = true,
                    Series = layer
                };
            });
        }
        /// <summary>
        /// Chart-wide average line, using GlobalAverage mode and the average purpose.
        /// </summary>
        private void OnAvgValueCommand(SeriesViewer target, ToolCommand command)
        {
            Series series = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalAverage);
            if ((series != null) &&
                this.ToggleSeriesIfNotAutomaticSeries(target, series))
            {
                return;
            }
            
            this.ToggleAutomaticSeries(target, command, DataChartToolbarProvider.LinesAverage, 
                                       AutomaticSeriesPurpose.ToolbarAvgValueLayer, delegate
            {
                Series layer = (Series)this.AnnotationLayerProxy.CreateValueLayer();
                this.AnnotationLayerProxy.SetValueMode(layer, ValueLayerValueMode.GlobalAverage);
                this.AnnotationLayerProxy.SetValueAxisAnnotationEnabled(layer, true);
                this.AnnotationLayerProxy.SetBrush(layer, new SolidColorBrush(Color.FromArgb(255, 248, 173, 118)));
                return new AutomaticSeriesRequest
                {
                    Purpose = AutomaticSeriesPurpose.ToolbarAvgValueLayer,
                    IsOverlay = true,
                    Series = layer
                };
            });
        }
        /// <summary>
        /// Series average line, using Average mode. Unlike the three global lines, this code gives
        /// the layer no brush.
        /// </summary>
        private void OnSeriesAvgCommand(SeriesViewer target, ToolCommand command)
        {
            Series series = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.Average);
            if ((series != null) &&
                this.ToggleSeriesIfNotAutomaticSeries(target, series))
            {
                return;
            }

            this.ToggleAutomaticSeries(target, command, DataChartToolbarProvider.SeriesAverage, 
                                       AutomaticSeriesPurpose.ToolbarSeriesAvgLayer, delegate
            {
                Series layer = (Series)this.AnnotationLayerProxy.CreateValueLayer();
                this.AnnotationLayerProxy.SetValueMode(layer, ValueLayerValueMode.Average);
                this.AnnotationLayerProxy.SetValueAxisAnnotationEnabled(layer, true);
                return new AutomaticSeriesRequest
                {
                    Purpose = AutomaticSeriesPurpose.ToolbarSeriesAvgLayer,
                    IsOverlay = true,
                    Series = layer
                };
            });
        }

        /// <summary>
        /// Returns true when it handled the toggle itself. A found layer that is not the Series of
        /// any automatic request belongs to the user, so its visibility flips between Visible and
        /// Collapsed and the caller stops. A null series, a layer the toolbar created, or any other
        /// visibility value returns false, leaving the caller to add or remove an automatic
        /// overlay.
        /// </summary>
        private bool ToggleSeriesIfNotAutomaticSeries(SeriesViewer target, Series series)
        {
            if (series != null)
            {
                bool hasAppliedAutomaticSeries = false;
                // Compared by reference with each request's Series, so only the exact layer object
                // a factory created counts as automatic.
                foreach (AutomaticSeriesRequest automaticSeries in target.GetAutomaticSeriesManager(target).AutomaticSeries)
                {
                    if (automaticSeries.Series == series)
                    {
                        hasAppliedAutomaticSeries = true;
                        break;
                    }
                }
                if (!hasAppliedAutomaticSeries)
                {
                    if (series.Visibility == Visibility.Visible)
                    {
                        // The layer is collapsed rather than removed, and ConfigureActionState
                        // treats any state other than Visible as unchecked.
                        series.Visibility = Visibility.Collapsed;
                        return true;
                    }
                    else if (series.Visibility == Visibility.Collapsed)
                    {
                        series.Visibility = Visibility.Visible;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Value labels. A user callout layer with auto callouts on is shown or hidden; otherwise a
        /// toolbar callout overlay with auto callout behavior is added or removed.
        /// </summary>
        private void OnShowValueLabels(SeriesViewer target, ToolCommand command)
        {
            Series series = this.DoesChartHaveCalloutLayer(target);
            if (this.ToggleSeriesIfNotAutomaticSeries(target, series))
            {
                return;
            }
            this.ToggleAutomaticSeries(target, command, DataChartToolbarProvider.ShowValueLabels, AutomaticSeriesPurpose.ToolbarCallouts, delegate
            {
                // Before the callout layer is created, matched category series with
                // MarkerType.None are switched to MarkerType.Hidden, and series with any other
                // marker type keep it. This runs only when the overlay is being added.
                foreach (Series current in target.Series)
                {
                    if (current.IsCategory)
                    {
                        if (this.HasHorizontalAnchoredCategorySeriesProxy && this.HorizontalAnchoredCategorySeriesProxy.MatchesType(current) && this.HorizontalAnchoredCategorySeriesProxy.GetMarkerType(current) == MarkerType.None)
                        {
                            this.HorizontalAnchoredCategorySeriesProxy.SetMarkerType(current, MarkerType.Hidden);
                        }
                    }
                }
                Series calloutLayer = (Series)this.AnnotationLayerProxy.CreateCalloutLayer();
                // DoesChartHaveCalloutLayer counts only callout layers with this setting on, so
                // the layer made here fits that lookup.
                this.AnnotationLayerProxy.SetIsAutoCalloutBehaviorEnabled(calloutLayer, true);
                return new AutomaticSeriesRequest
                {
                    Purpose = AutomaticSeriesPurpose.ToolbarCallouts,
                    IsOverlay = true,
                    Series = calloutLayer
                };
            });
        }

        /// <summary>
        /// Last value label. A user final value layer is shown or hidden; otherwise a final value
        /// overlay is added or removed.
        /// </summary>
        private void OnShowLastValueLabel(SeriesViewer target, ToolCommand command)
        {
            Series series = this.DoesChartHaveFinalValueLayer(target);
            if (this.ToggleSeriesIfNotAutomaticSeries(target, series))
            {
                return;
            }
            this.ToggleAutomaticSeries(target, command, DataChartToolbarProvider.ShowLastValueLabel, AutomaticSeriesPurpose.ToolbarFinalValue, delegate
            {
                // enable collision avoidance for the last value layer
                foreach (Series current in target.Series)
                {
                    // Series whose GetAxes returns null are skipped. Only numeric axes get the
                    // collision setting, and nothing in this class sets it back.
                    Axis[] axes = current.GetAxes();
                    if (axes != null)
                    {
                        foreach (Axis axis in axes)
                        {
                            if(axis.IsNumeric)
                            {
                                axis.ShouldAvoidAnnotationCollisions = true;
                            }
                        }
                    }
                }

                Series finalValueLayer = (Series)this.AnnotationLayerProxy.CreateFinalValueLayer();
                return new AutomaticSeriesRequest
                {
                    Purpose = AutomaticSeriesPurpose.ToolbarFinalValue,
                    IsOverlay = true,
                    Series = finalValueLayer
                };
            });
        }
        /// <summary>
        /// Starts an asynchronous capture of the chart as a PNG that is also added to the
        /// clipboard. The command is saved before the handler is attached and the capture begins,
        /// because OnImageCaptured reads that field.
        /// </summary>
        private void OnCopyAsImage(SeriesViewer target, ToolCommand command)
        {
            // Kept in a field because the capture result arrives through a separate event that
            // carries no reference to the command.
            this._pendingCaptureCommand = command;
            CaptureImageSettings optionsImage = new CaptureImageSettings
            {
                AddToClipboard = true,
                Format = CaptureImageFormat.Png
            };
            // Subscribed for each capture and removed again in OnImageCaptured, so the handler
            // responds to one capture only.
            target.ImageCaptured += this.OnImageCaptured;
            target.CaptureImage(optionsImage);
        }
        /// <summary>
        /// Completes the copy. It puts the image's Base64 data into the pending command as a single
        /// Image argument, replacing any arguments the command had. It then detaches itself from
        /// the chart that raised the event and passes the command to that chart's CommandCompleted
        /// callback, if one is set.
        /// </summary>
        private void OnImageCaptured(object sender, ImageCapturedEventArgs args)
        {
            this._pendingCaptureCommand.ArgumentsList = new ToolCommandArgument[]
            {
                new ToolCommandArgument
                {
                    ArgumentName = "Image",
                    Value = args.Base64Data
                }
            };
            // The sender is the chart that raised ImageCaptured; it is cast so the same handler
            // can be detached from it.
            SeriesViewer chart = (SeriesViewer)sender;
            chart.ImageCaptured -= this.OnImageCaptured;
            if (chart.CommandCompleted != null)
            {
                chart.CommandCompleted(this._pendingCaptureCommand);
            }
        }

        /// <summary>
        /// Command waiting for its image. OnCopyAsImage writes it and OnImageCaptured reads it, and
        /// it is not cleared afterwards.
        /// </summary>
        private ToolCommand _pendingCaptureCommand;
        /// <summary>
        /// Passes 0.05 to the chart's ZoomIn; ZoomOut below uses the same value.
        /// </summary>
        private void OnZoomInCommand(SeriesViewer target, ToolCommand command)
        {
            target.ZoomIn(.05);
        }
        private void OnZoomOutCommand(SeriesViewer target, ToolCommand command)
        {
            target.ZoomOut(.05);
        }
        /// <summary>
        /// Delegates to the chart's ResetZoom for the top-level reset button.
        /// </summary>
        private void OnZoomResetCommand(SeriesViewer target, ToolCommand command)
        {
            target.ResetZoom();
        }
    }
}
