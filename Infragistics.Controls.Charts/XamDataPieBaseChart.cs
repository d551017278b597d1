using System;
using System.Linq;
using System.Windows;
using System.Xaml;
using Infragistics.Controls.Charts.Util;
using System.Runtime.CompilerServices;
using Infragistics;
using System.ComponentModel;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    /// <summary>
    /// An abstract base class for charts that display data pies.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "We want all public-facing properties in one class.")]
    public abstract partial class XamDataPieBaseChart : XamRadialBaseChart
    {
        #region Constructor

        /// <summary>
        /// The engine passed here is the one later read back through Implementation. It must be a
        /// DataPieBaseChart, or that cast fails.
        /// </summary>
        internal XamDataPieBaseChart(DataPieBaseChart implementation)
            : base(implementation)
        { 
        }

        #endregion Constructor


        #region Dependency properties

        #region AngleAxisFavorLabellingScaleEnd

        /// <summary>
        /// Identifies the <see cref="AngleAxisFavorLabellingScaleEnd"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisFavorLabellingScaleEndProperty =
            DependencyPropertyUtilities.Register("AngleAxisFavorLabellingScaleEnd",
                typeof(bool), typeof(XamDataPieBaseChart), true,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // Every writable property follows this pattern: its change callback pushes the
                    // new value into the engine under the same name string. The name must match
                    // the case labels in OnImplementation_PropertyChanged, or changes made by the
                    // engine will not flow back.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.AngleAxisFavorLabellingScaleEnd = (bool)v, "AngleAxisFavorLabellingScaleEnd");
                });


        #endregion //AngleAxisFavorLabellingScaleEnd

        #region AngleAxisInterval

        /// <summary>
        /// Identifies the <see cref="AngleAxisInterval"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisIntervalProperty =
            DependencyPropertyUtilities.Register("AngleAxisInterval",
                typeof(double), typeof(XamDataPieBaseChart), default(double),
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // The default of 0 is sent to the engine only once this property changes.
                    // Until then the engine keeps its own value.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.AngleAxisInterval = (double)v, "AngleAxisInterval");
                });


        #endregion //AngleAxisInterval

        #region AngleAxisMinorInterval

        /// <summary>
        /// Identifies the <see cref="AngleAxisMinorInterval"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisMinorIntervalProperty =
            DependencyPropertyUtilities.Register("AngleAxisMinorInterval",
                typeof(double), typeof(XamDataPieBaseChart), default(double),
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.AngleAxisMinorInterval = (double)v, "AngleAxisMinorInterval");
                });


        #endregion //AngleAxisMinorInterval

        #region DarkSliceLabelColor

        /// <summary>Identifies the <see cref="DarkSliceLabelColor"/> dependency property.</summary>
        public static readonly DependencyProperty DarkSliceLabelColorProperty =
            DependencyPropertyUtilities.Register("DarkSliceLabelColor",
                typeof(Brush), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.DarkSliceLabelColor = (Brush)v, "DarkSliceLabelColor");
                });

        #endregion // DarkSliceLabelColor

        #region InnerExtent

        /// <summary>
        /// Identifies the <see cref="InnerExtent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty InnerExtentProperty =
            DependencyPropertyUtilities.Register("InnerExtent",
                typeof(double), typeof(XamDataPieBaseChart), default(double),
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // The default of 0 reaches the engine only on the first change, like the other
                    // forwarded defaults.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.InnerExtent = (double)v, "InnerExtent");
                });


        #endregion //InnerExtent

        #region LabelMemberPath

        /// <summary>Identifies the <see cref="LabelMemberPath"/> dependency property.</summary>
        public static readonly DependencyProperty LabelMemberPathProperty =
            DependencyPropertyUtilities.Register("LabelMemberPath",
                typeof(string), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // A null path is forwarded as is. This class does not check paths against the
                    // data items.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.LabelMemberPath = (string)v, "LabelMemberPath");
                });

        #endregion // LabelMemberPath

        #region LegendLabelMemberPath

        /// <summary>
        /// Identifies the LegendLabelMemberPath dependency property
        /// </summary>
        public static readonly DependencyProperty LegendLabelMemberPathProperty =
            DependencyPropertyUtilities.Register("LegendLabelMemberPath",
                typeof(string), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.LegendLabelMemberPath = (string)v, "LegendLabelMemberPath");
                });


        #endregion //LegendLabelMemberPath

        #region LegendOthersSliceLabelFormat

        /// <summary>Identifies the <see cref="LegendOthersSliceLabelFormat"/> dependency property.</summary>
        public static readonly DependencyProperty LegendOthersSliceLabelFormatProperty =
            DependencyPropertyUtilities.Register("LegendOthersSliceLabelFormat",
                typeof(string), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.LegendOthersSliceLabelFormat = (string)v, "LegendOthersSliceLabelFormat");
                });

        #endregion // LegendOthersSliceLabelFormat

        #region LegendOthersSliceLabelFormatSpecifiers

        /// <summary>Identifies the <see cref="LegendOthersSliceLabelFormatSpecifiers"/> dependency property.</summary>
        public static readonly DependencyProperty LegendOthersSliceLabelFormatSpecifiersProperty =
            DependencyPropertyUtilities.Register("LegendOthersSliceLabelFormatSpecifiers",
                typeof(object[]), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // The array is forwarded by reference. Changing its elements in place raises
                    // no property change, so assign a new array to make the engine see new
                    // specifiers.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.LegendOthersSliceLabelFormatSpecifiers = (object[])v, "LegendOthersSliceLabelFormatSpecifiers");
                });

        #endregion // LegendOthersSliceLabelFormatSpecifiers

        #region LegendSliceLabelContentMode

        /// <summary>Identifies the <see cref="LegendSliceLabelContentMode"/> dependency property.</summary>
        public static readonly DependencyProperty LegendSliceLabelContentModeProperty =
            DependencyPropertyUtilities.Register("LegendSliceLabelContentMode",
                typeof(RadialLabelMode), typeof(XamDataPieBaseChart), RadialLabelMode.Auto,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.LegendSliceLabelContentMode = (RadialLabelMode)v, "LegendSliceLabelContentMode");
                });

        #endregion // LegendSliceLabelContentMode

        #region LegendSliceLabelFormat

        /// <summary>Identifies the <see cref="LegendSliceLabelFormat"/> dependency property.</summary>
        public static readonly DependencyProperty LegendSliceLabelFormatProperty =
            DependencyPropertyUtilities.Register("LegendSliceLabelFormat",
                typeof(string), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.LegendSliceLabelFormat = (string)v, "LegendSliceLabelFormat");
                });

        #endregion // LegendSliceLabelFormat

        #region LegendSliceLabelFormatSpecifiers

        /// <summary>Identifies the <see cref="LegendSliceLabelFormatSpecifiers"/> dependency property.</summary>
        public static readonly DependencyProperty LegendSliceLabelFormatSpecifiersProperty =
            DependencyPropertyUtilities.Register("LegendSliceLabelFormatSpecifiers",
                typeof(object[]), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.LegendSliceLabelFormatSpecifiers = (object[])v, "LegendSliceLabelFormatSpecifiers");
                });

        #endregion // LegendSliceLabelFormatSpecifiers

        #region LightSliceLabelColor

        /// <summary>Identifies the <see cref="LightSliceLabelColor"/> dependency property.</summary>
        public static readonly DependencyProperty LightSliceLabelColorProperty =
            DependencyPropertyUtilities.Register("LightSliceLabelColor",
                typeof(Brush), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.LightSliceLabelColor = (Brush)v, "LightSliceLabelColor");
                });

        #endregion // LightSliceLabelColor

        #region MarkerCollision

        /// <summary>
        /// Identifies the <see cref="MarkerCollision"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MarkerCollisionProperty =
            DependencyPropertyUtilities.Register("MarkerCollision",
                typeof(CollisionAvoidanceType), typeof(XamDataPieBaseChart), CollisionAvoidanceType.None,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.MarkerCollision = (CollisionAvoidanceType)v, "MarkerCollision");
                });


        #endregion //MarkerCollision

        #region OthersCategoryText

        /// <summary>
        /// Identifies the <see cref="OthersCategoryText" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty OthersCategoryTextProperty =
            DependencyPropertyUtilities.Register("OthersCategoryText",
                typeof(string), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // A null text is passed straight to the engine. No fallback label is chosen
                    // here.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.OthersCategoryText = (string)v, "OthersCategoryText");
                });


        #endregion //OthersCategoryText

        #region OthersCategoryThreshold

        /// <summary>
        /// Identifies the <see cref="OthersCategoryThreshold" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty OthersCategoryThresholdProperty =
            DependencyPropertyUtilities.Register("OthersCategoryThreshold",
                typeof(double), typeof(XamDataPieBaseChart), 3.0,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // The default of 3.0 matches the documented default on the
                    // OthersCategoryThreshold property. Change both together.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.OthersCategoryThreshold = (double)v, "OthersCategoryThreshold");
                });


        #endregion //OthersCategoryThreshold

        #region OthersCategoryType

        /// <summary>
        /// Identifies the <see cref="OthersCategoryType" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty OthersCategoryTypeProperty =
            DependencyPropertyUtilities.Register("OthersCategoryType",
                typeof(OthersCategoryType), typeof(XamDataPieBaseChart), OthersCategoryType.PercentOfWhole,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.OthersCategoryType = (OthersCategoryType)v, "OthersCategoryType");
                });


        #endregion //OthersCategoryType

        #region OthersSliceLabelFormat

        /// <summary>Identifies the <see cref="OthersSliceLabelFormat"/> dependency property.</summary>
        public static readonly DependencyProperty OthersSliceLabelFormatProperty =
            DependencyPropertyUtilities.Register("OthersSliceLabelFormat",
                typeof(string), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.OthersSliceLabelFormat = (string)v, "OthersSliceLabelFormat");
                });

        #endregion // OthersSliceLabelFormat

        #region OthersSliceLabelFormatSpecifiers

        /// <summary>Identifies the <see cref="OthersSliceLabelFormatSpecifiers"/> dependency property.</summary>
        public static readonly DependencyProperty OthersSliceLabelFormatSpecifiersProperty =
            DependencyPropertyUtilities.Register("OthersSliceLabelFormatSpecifiers",
                typeof(object[]), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.OthersSliceLabelFormatSpecifiers = (object[])v, "OthersSliceLabelFormatSpecifiers");
                });

        #endregion // OthersSliceLabelFormatSpecifiers

        #region RadiusExtent

        /// <summary>
        /// Identifies the <see cref="RadiusExtent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RadiusExtentProperty =
            DependencyPropertyUtilities.Register("RadiusExtent",
                typeof(double), typeof(XamDataPieBaseChart), double.NaN,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // NaN is the default here, not 0. Code reading this value must handle NaN
                    // before doing arithmetic with it.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.RadiusExtent = (double)v, "RadiusExtent");
                });


        #endregion //RadiusExtent

        #region SliceLabelContentMode

        /// <summary>Identifies the <see cref="SliceLabelContentMode"/> dependency property.</summary>
        public static readonly DependencyProperty SliceLabelContentModeProperty =
            DependencyPropertyUtilities.Register("SliceLabelContentMode",
                typeof(RadialLabelMode), typeof(XamDataPieBaseChart), RadialLabelMode.Auto,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.SliceLabelContentMode = (RadialLabelMode)v, "SliceLabelContentMode");
                });

        #endregion // SliceLabelContentMode

        #region SliceLabelContentSeparator

        /// <summary>Identifies the <see cref="SliceLabelContentSeparator"/> dependency property.</summary>
        public static readonly DependencyProperty SliceLabelContentSeparatorProperty =
            DependencyPropertyUtilities.Register("SliceLabelContentSeparator",
                typeof(string), typeof(XamDataPieBaseChart), " - ",
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // A string default like this one is shared by every instance. That works
                    // because strings are immutable.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.SliceLabelContentSeparator = (string)v, "SliceLabelContentSeparator");
                });

        #endregion // SliceLabelContentSeparator

        #region SliceLabelFormat

        /// <summary>Identifies the <see cref="SliceLabelFormat"/> dependency property.</summary>
        public static readonly DependencyProperty SliceLabelFormatProperty =
            DependencyPropertyUtilities.Register("SliceLabelFormat",
                typeof(string), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.SliceLabelFormat = (string)v, "SliceLabelFormat");
                });

        #endregion // SliceLabelFormat

        #region SliceLabelFormatSpecifiers

        /// <summary>Identifies the <see cref="SliceLabelFormatSpecifiers"/> dependency property.</summary>
        public static readonly DependencyProperty SliceLabelFormatSpecifiersProperty =
            DependencyPropertyUtilities.Register("SliceLabelFormatSpecifiers",
                typeof(object[]), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.SliceLabelFormatSpecifiers = (object[])v, "SliceLabelFormatSpecifiers");
                });

        #endregion // SliceLabelFormatSpecifiers

        #region SliceLabelPositionMode

        /// <summary>Identifies the <see cref="SliceLabelPositionMode"/> dependency property.</summary>
        public static readonly DependencyProperty SliceLabelPositionModeProperty =
            DependencyPropertyUtilities.Register("SliceLabelPositionMode",
                typeof(CalloutCollisionMode), typeof(XamDataPieBaseChart), CalloutCollisionMode.All,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.SliceLabelPositionMode = (CalloutCollisionMode)v, "SliceLabelPositionMode");
                });

        #endregion // SliceLabelPositionMode

        #region StartAngle

        /// <summary>
        /// Identifies the <see cref="StartAngle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartAngleProperty =
            DependencyPropertyUtilities.Register("StartAngle",
                typeof(double), typeof(XamDataPieBaseChart), double.NaN,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // NaN is the default start angle. Do not assume a numeric default when reading
                    // StartAngle before it has been set.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.StartAngle = (double)v, "StartAngle");
                });


        #endregion //StartAngle

        #region SweepDirection

        /// <summary>
        /// Identifies the <see cref="SweepDirection"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SweepDirectionProperty =
            DependencyPropertyUtilities.Register("SweepDirection",
                typeof(PieChartSweepDirection), typeof(XamDataPieBaseChart), PieChartSweepDirection.Auto,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.SweepDirection = (PieChartSweepDirection)v, "SweepDirection");
                });


        #endregion //SweepDirection

        #region ValueAxisAbbreviateLargeNumbers

        /// <summary>
        /// Identifies the <see cref="ValueAxisAbbreviateLargeNumbers"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisAbbreviateLargeNumbersProperty =
            DependencyPropertyUtilities.Register("ValueAxisAbbreviateLargeNumbers",
                typeof(bool), typeof(XamDataPieBaseChart), true,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueAxisAbbreviateLargeNumbers = (bool)v, "ValueAxisAbbreviateLargeNumbers");
                });


        #endregion //ValueAxisAbbreviateLargeNumbers

        #region ValueAxisActualMaximum

        /// <summary>
        /// This is read-only for callers, so it has no change callback and nothing flows from here
        /// into the engine. The engine's value is copied in through this key in
        /// OnImplementation_PropertyChanged.
        /// </summary>
        private static readonly DependencyPropertyKey ValueAxisActualMaximumPropertyKey =
            DependencyPropertyUtilities.RegisterReadOnly("ValueAxisActualMaximum",
                typeof(double), typeof(XamDataPieBaseChart), 0.0,
                (PropertyChangedCallback)null);

        /// <summary>Identifies the <see cref="ValueAxisActualMaximum"/> dependency property.</summary>
        public static readonly DependencyProperty ValueAxisActualMaximumProperty = ValueAxisActualMaximumPropertyKey.DependencyProperty;

        #endregion // ValueAxisActualMaximum

        #region ValueAxisActualMinimum

        /// <summary>
        /// This mirrors the actual maximum: only the engine writes it, through the private key.
        /// </summary>
        private static readonly DependencyPropertyKey ValueAxisActualMinimumPropertyKey =
            DependencyPropertyUtilities.RegisterReadOnly("ValueAxisActualMinimum",
                typeof(double), typeof(XamDataPieBaseChart), 0.0,
                (PropertyChangedCallback)null);

        /// <summary>
        /// Identifies the <see cref="ValueAxisActualMinimum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisActualMinimumProperty = ValueAxisActualMinimumPropertyKey.DependencyProperty;

        #endregion // ValueAxisActualMinimum

        #region ValueAxisAutoRangeBufferMode

        /// <summary>
        /// Identifies the <see cref="ValueAxisAutoRangeBufferMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisAutoRangeBufferModeProperty =
            DependencyPropertyUtilities.Register("ValueAxisAutoRangeBufferMode",
                typeof(AxisRangeBufferMode), typeof(XamDataPieBaseChart), AxisRangeBufferMode.Auto,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueAxisAutoRangeBufferMode = (AxisRangeBufferMode)v, "ValueAxisAutoRangeBufferMode");
                });


        #endregion //ValueAxisAutoRangeBufferMode

        #region ValueAxisFavorLabellingScaleEnd

        /// <summary>
        /// Identifies the <see cref="ValueAxisFavorLabellingScaleEnd"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisFavorLabellingScaleEndProperty =
            DependencyPropertyUtilities.Register("ValueAxisFavorLabellingScaleEnd",
                typeof(bool), typeof(XamDataPieBaseChart), true,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueAxisFavorLabellingScaleEnd = (bool)v, "ValueAxisFavorLabellingScaleEnd");
                });


        #endregion //ValueAxisFavorLabellingScaleEnd

        #region ValueAxisInterval

        /// <summary>
        /// Identifies the <see cref="ValueAxisInterval"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisIntervalProperty =
            DependencyPropertyUtilities.Register("ValueAxisInterval",
                typeof(double), typeof(XamDataPieBaseChart), default(double),
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueAxisInterval = (double)v, "ValueAxisInterval");
                });


        #endregion //ValueAxisInterval

        #region ValueAxisIsLogarithmic

        /// <summary>
        /// Identifies the <see cref="ValueAxisIsLogarithmic"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisIsLogarithmicProperty =
            DependencyPropertyUtilities.Register("ValueAxisIsLogarithmic",
                typeof(bool), typeof(XamDataPieBaseChart), false,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueAxisIsLogarithmic = (bool)v, "ValueAxisIsLogarithmic");
                });


        #endregion //ValueAxisIsLogarithmic

        #region ValueAxisLogarithmBase

        /// <summary>
        /// Identifies the <see cref="ValueAxisLogarithmBase"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLogarithmBaseProperty =
            DependencyPropertyUtilities.Register("ValueAxisLogarithmBase",
                typeof(int), typeof(XamDataPieBaseChart), 10,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // The integer base is forwarded without range checks. Values such as 0 or 1
                    // are left for the engine to handle.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueAxisLogarithmBase = (int)v, "ValueAxisLogarithmBase");
                });


        #endregion //ValueAxisLogarithmBase

        #region ValueAxisMaximumValue

        /// <summary>
        /// Identifies the <see cref="ValueAxisMaximumValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisMaximumValueProperty =
            DependencyPropertyUtilities.Register("ValueAxisMaximumValue",
                typeof(double), typeof(XamDataPieBaseChart), double.NaN,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // NaN is the default for both the maximum and the minimum. The engine receives
                    // NaN only after the value has changed away from it and back again.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueAxisMaximumValue = (double)v, "ValueAxisMaximumValue");
                });


        #endregion //ValueAxisMaximumValue

        #region ValueAxisMinimumValue

        /// <summary>
        /// Identifies the <see cref="ValueAxisMinimumValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisMinimumValueProperty =
            DependencyPropertyUtilities.Register("ValueAxisMinimumValue",
                typeof(double), typeof(XamDataPieBaseChart), double.NaN,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueAxisMinimumValue = (double)v, "ValueAxisMinimumValue");
                });


        #endregion //ValueAxisMinimumValue

        #region ValueAxisMinorInterval

        /// <summary>
        /// Identifies the <see cref="ValueAxisMinorInterval"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisMinorIntervalProperty =
            DependencyPropertyUtilities.Register("ValueAxisMinorInterval",
                typeof(double), typeof(XamDataPieBaseChart), default(double),
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueAxisMinorInterval = (double)v, "ValueAxisMinorInterval");
                });


        #endregion //ValueAxisMinorInterval

        #region ValueMemberPath

        /// <summary>
        /// Identifies the <see cref="ValueMemberPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueMemberPathProperty =
            DependencyPropertyUtilities.Register("ValueMemberPath",
                typeof(string), typeof(XamDataPieBaseChart), null,
                delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    // Every forwarded property shares this pattern, so a new property needs a
                    // change callback, a case in each switch of OnImplementation_PropertyChanged,
                    // and an entry in the full refresh.
                    XamDomainChart.SetInnerProperty((XamDataPieBaseChart)d, e.NewValue, (c, v) => c.Implementation.ValueMemberPath = (string)v,"ValueMemberPath");
                });


        #endregion //ValueMemberPath

        #endregion //Dependency properties


        #region Public Properties

        #region Implementation
        /// <summary>
        /// This hides the base member with the pie-specific engine type. It relies on the base
        /// storing the engine given to the constructor.
        /// </summary>
        internal new DataPieBaseChart Implementation { get { return (DataPieBaseChart)this._implementation; } }
        
        #endregion //Implementation


        #region AngleAxisFavorLabellingScaleEnd

        /// <summary>
        /// Gets or sets a value indicating whether the angle axis favors labelling the last scale position.
        /// </summary>
        /// <value>
        /// A value indicating whether the angle axis favors labelling the last scale position.
        /// </value>
        public bool AngleAxisFavorLabellingScaleEnd
        {
            get
            {
                return (bool)this.GetValue(AngleAxisFavorLabellingScaleEndProperty);
            }
            // WPF bindings and XAML call SetValue directly and skip this wrapper. Any logic added
            // to a setter here would not run for them, so put it in the change callback instead.
            set
            {
                this.SetValue(AngleAxisFavorLabellingScaleEndProperty, value);
                
            }
        }

        #endregion //AngleAxisFavorLabellingScaleEnd

        #region AngleAxisInterval

        /// <summary>
        /// Gets or sets the interval to draw major ticks, gridlines, and labels on the angle axis.
        /// </summary>
        /// <value>
        /// The interval to draw major ticks, gridlines, and labels on the angle axis.
        /// </value>
        public double AngleAxisInterval
        {
            get
            {
                return (double)this.GetValue(AngleAxisIntervalProperty);
            }
            set
            {
                this.SetValue(AngleAxisIntervalProperty, value);
                
            }
        }

        #endregion //AngleAxisInterval

        #region AngleAxisMinorInterval

        /// <summary>
        /// Gets or sets the interval to draw minor ticks and gridlines on the angle axis.
        /// </summary>
        /// <value>
        /// The interval to draw minor ticks and gridlines on the angle axis.
        /// </value>
        public double AngleAxisMinorInterval
        {
            get
            {
                return (double)this.GetValue(AngleAxisMinorIntervalProperty);
            }
            set
            {
                this.SetValue(AngleAxisMinorIntervalProperty, value);
                
            }
        }

        #endregion //AngleAxisMinorInterval

        #region DarkSliceLabelColor

        /// <summary>
        /// Gets or sets the Brush used to color text on dark slices.
        /// </summary>
        /// <value>The Brush used to color text on dark slices.</value>
        /// <seealso cref="LightSliceLabelColor"/>
        public System.Windows.Media.Brush DarkSliceLabelColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetValue(DarkSliceLabelColorProperty);
            }
            set
            {
                this.SetValue(DarkSliceLabelColorProperty, value);
            }
        }

        #endregion // DarkSliceLabelColor

        #region InnerExtent

        /// <summary>
        /// Gets or sets the extent of the inner region within the radial area that is not taken over by slices.
        /// </summary>
        /// <value>A value that specifies the relative size of the inner region.</value>
        public double InnerExtent
        {
            get
            {
                return (double)this.GetValue(InnerExtentProperty);
            }
            set
            {
                this.SetValue(InnerExtentProperty, value);
                
            }
        }

        #endregion //InnerExtent
        
        #region LabelMemberPath

        /// <summary>
        /// Gets or sets a string indicating the property name of the ValueSource property that contains the pie label.
        /// </summary>
        /// <value>A string indicating the property name of the ValueSource property that contains the pie label.</value>
        public string LabelMemberPath
        {
            get
            {
                return (string)this.GetValue(LabelMemberPathProperty);
            }
            set
            {
                this.SetValue(LabelMemberPathProperty, value);
            }
        }

        #endregion // LabelMemberPath

        #region LegendLabelMemberPath

        /// <summary>
        /// Gets or sets the LegendLabelMemberPath
        /// </summary>
        /// <value>
        /// The LegendLabelMemberPath
        /// </value>
        /// <remarks>
        /// <p class="body">
        /// This property is used to gets or sets which DataItem property is used for the text of a LegendItem.
        /// </p>
        /// </remarks>
        public string LegendLabelMemberPath
        {
            get
            {
                return (string)this.GetValue(LegendLabelMemberPathProperty);
            }
            set
            {
                this.SetValue(LegendLabelMemberPathProperty, value);
                
            }
        }

        #endregion //LegendLabelMemberPath

        #region LegendOthersSliceLabelFormat

        /// <summary>
        /// Gets or sets the format string to be used for the "Others" legend label.
        /// </summary>
        /// <value>
        /// The format string to be used for the "Others" legend label.
        /// </value>
        public string LegendOthersSliceLabelFormat
        {
            get
            {
                return (string)this.GetValue(LegendOthersSliceLabelFormatProperty);
            }
            set
            {
                this.SetValue(LegendOthersSliceLabelFormatProperty, value);
                
            }
        }

        #endregion // LegendOthersSliceLabelFormat

        #region LegendOthersSliceLabelFormatSpecifiers

        /// <summary>
        /// Gets or sets the format specifiers to apply to the format string for the "Others" legend label.
        /// </summary>
        /// <value>
        /// The format specifiers to apply to the format string for the "Others" legend label.
        /// </value>
        [System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
        public object[] LegendOthersSliceLabelFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(LegendOthersSliceLabelFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(LegendOthersSliceLabelFormatSpecifiersProperty, value);
                
            }
        }

        #endregion // LegendOthersSliceLabelFormatSpecifiers

        #region LegendSliceLabelContentMode

        /// <summary>
        /// Gets or sets a value indicating the content displayed by labels in pie chart legend.
        /// </summary>
        /// <value>A value indicating the content displayed by labels in pie chart legend.</value>
        public RadialLabelMode LegendSliceLabelContentMode
        {
            get
            {
                return (RadialLabelMode)this.GetValue(LegendSliceLabelContentModeProperty);
            }
            set
            {
                this.SetValue(LegendSliceLabelContentModeProperty, value);
                
            }
        }

        #endregion // LegendSliceLabelContentMode

        #region LegendSliceLabelFormat

        /// <summary>
        /// Gets or sets the format string to be used for a pie chart legend label.
        /// </summary>
        /// <value>
        /// The format string to be used for a pie chart legend label.
        /// </value>
        public string LegendSliceLabelFormat
        {
            get
            {
                return (string)this.GetValue(LegendSliceLabelFormatProperty);
            }
            set
            {
                this.SetValue(LegendSliceLabelFormatProperty, value);
            }
        }

        #endregion // LegendSliceLabelFormat

        #region LegendSliceLabelFormatSpecifiers

        /// <summary>
        /// Gets or sets the format specifiers to apply to the format string for a pie chart legend label.
        /// </summary>
        /// <value>
        /// The format specifiers to apply to the format string for a pie chart legend label.
        /// </value>
        [System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
        public object[] LegendSliceLabelFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(LegendSliceLabelFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(LegendSliceLabelFormatSpecifiersProperty, value);
            }
        }
        #endregion // LegendSliceLabelFormatSpecifiers

        #region LightSliceLabelColor

        /// <summary>
        /// Gets or sets the Brush used to color text on light slices.
        /// </summary>
        /// <value>The Brush used to color text on light slices.</value>
        /// <seealso cref="DarkSliceLabelColor"/>
        public System.Windows.Media.Brush LightSliceLabelColor
        {
            get
            {
                return (System.Windows.Media.Brush)this.GetValue(LightSliceLabelColorProperty);
            }
            set
            {
                this.SetValue(LightSliceLabelColorProperty, value);
            }
        }

        #endregion // LightSliceLabelColor

        #region MarkerCollision

        /// <summary>
        /// Gets or sets a value indicating how markers are treated in pie slices.
        /// </summary>
        /// <value>
        /// A value indicating whether markers are moved or treated normally.
        /// </value>
        public CollisionAvoidanceType MarkerCollision
        {
            get
            {
                return (CollisionAvoidanceType)this.GetValue(MarkerCollisionProperty);
            }
            set
            {
                this.SetValue(MarkerCollisionProperty, value);
                
            }
        }

        #endregion //MarkerCollision

        #region OthersCategoryText

        /// <summary>
        /// Gets or sets the string to be used for the category which contains the summary of 'Other' values or to which 'Other' values are appended.
        /// </summary>
        /// <value>
        /// The string to be used for the category containing the summary of 'Other' values or to which 'Other' values are appended.
        /// </value>
        /// <remarks>
        /// <p class="body">
        /// This property is used in conjunction with the OthersCategoryThreshold and the OthersCategoryType properties to specify the final output.
        /// </p>
        /// </remarks>
        public string OthersCategoryText
        {
            get
            {
                return (string)this.GetValue(OthersCategoryTextProperty);
            }
            set
            {
                this.SetValue(OthersCategoryTextProperty, value);
                
            }
        }

        #endregion //OthersCategoryText

        #region OthersCategoryThreshold

        /// <summary>
        /// Gets or sets the threshold at which the minor categories truncation should be started.
        /// </summary>
        /// <value>
        /// The threshold at which the minor categories truncation should be started.
        /// The default value is 3.
        /// </value>
        /// <remarks>
        /// <p class="body">
        /// This property is used in conjunction with the OthersCategoryType and the OthersCategoryText properties to specify the final output.
        /// </p>
        /// </remarks>
        public double OthersCategoryThreshold
        {
            get
            {
                return (double)this.GetValue(OthersCategoryThresholdProperty);
            }
            set
            {
                this.SetValue(OthersCategoryThresholdProperty, value);
                
            }
        }

        #endregion //OthersCategoryThreshold

        #region OthersCategoryType

        /// <summary>
        /// Gets or sets the rule by which to determine the minor categories and how they are used in the output. 
        /// </summary>
        /// <value>A OthersCategoryType enumeration value specifying the rule by which to determine the minor categories and how they are used in the output.</value>
        public OthersCategoryType OthersCategoryType
        {
            get
            {
                return (OthersCategoryType)this.GetValue(OthersCategoryTypeProperty);
            }
            set
            {
                this.SetValue(OthersCategoryTypeProperty, value);
                
            }
        }

        #endregion //OthersCategoryType

        #region OthersSliceLabelFormat

        /// <summary>
        /// Gets or sets the format string to be used for a pie chart pie 'Others' label.
        /// </summary>
        /// <value>
        /// The format string to be used for a pie chart pie 'Others' label.
        /// </value>
        public string OthersSliceLabelFormat
        {
            get
            {
                return (string)this.GetValue(OthersSliceLabelFormatProperty);
            }
            set
            {
                this.SetValue(OthersSliceLabelFormatProperty, value);
            }
        }

        #endregion // OthersSliceLabelFormat

        #region OthersSliceLabelFormatSpecifiers

        /// <summary>
        /// Gets or sets the format specifiers to apply to the OthersSliceLabelFormat format string for a pie chart pie 'Others' label.
        /// </summary>
        /// <value>
        /// The format specifiers to apply to the OthersSliceLabelFormat format string for a pie chart pie 'Others' label.
        /// </value>
        [System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
        public object[] OthersSliceLabelFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(OthersSliceLabelFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(OthersSliceLabelFormatSpecifiersProperty, value);
            }
        }

        #endregion // OthersSliceLabelFormatSpecifiers

        #region RadiusExtent

        /// <summary>
        /// Gets or sets the extent of the radius of the pie.
        /// </summary>
        /// <value>
        /// The extent of the radius of the pie.
        /// </value>
        public double RadiusExtent
        {
            get
            {
                return (double)this.GetValue(RadiusExtentProperty);
            }
            set
            {
                this.SetValue(RadiusExtentProperty, value);
                
            }
        }

        #endregion //RadiusExtent

        #region SliceLabelContentMode

        /// <summary>
        /// Gets or sets a value indicating the content displayed by labels in pie chart pies.
        /// </summary>
        /// <value>A value indicating the content displayed by labels in pie chart pies.</value>
        public RadialLabelMode SliceLabelContentMode
        {
            get
            {
                return (RadialLabelMode)this.GetValue(SliceLabelContentModeProperty);
            }
            set
            {
                this.SetValue(SliceLabelContentModeProperty, value);
                
            }
        }

        #endregion // SliceLabelContentMode

        #region SliceLabelContentSeparator
 
        /// <summary>
        /// Gets or sets a string used to separate individual label components (Category, Value, Percent) glued together when SliceLabelContentMode is a combination of flags.
        /// </summary>
        /// <value>A string used to separate individual parts glued together when SliceLabelContentMode is a combination of flags.</value>
        public string SliceLabelContentSeparator
        {
            get
            {
                return (string)this.GetValue(SliceLabelContentSeparatorProperty);
            }
            set
            {
                this.SetValue(SliceLabelContentSeparatorProperty, value);
            }
        }

        #endregion // SliceLabelContentSeparator

        #region SliceLabelFormat

        /// <summary>
        /// Gets or sets the format string to be used for a pie chart slice label.
        /// </summary>
        /// <value>
        /// The format string to be used for a pie chart slice label.
        /// </value>
        public string SliceLabelFormat
        {
            get
            {
                return (string)this.GetValue(SliceLabelFormatProperty);
            }
            set
            {
                this.SetValue(SliceLabelFormatProperty, value);
                
            }
        }

        #endregion // SliceLabelFormat

        #region SliceLabelFormatSpecifiers

        /// <summary>
        /// Gets or sets the format specifiers to apply to the SliceLabelFormat format string for a pie chart slice label.
        /// </summary>
        /// <value>
        /// The format specifiers to apply to the SliceLabelFormat format string for a pie chart slice label.
        /// </value>
        [System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
        public object[] SliceLabelFormatSpecifiers
        {
            get
            {
                return (object[])this.GetValue(SliceLabelFormatSpecifiersProperty);
            }
            set
            {
                this.SetValue(SliceLabelFormatSpecifiersProperty, value);
            }
        }
        #endregion // SliceLabelFormatSpecifiers

        #region SliceLabelPositionMode

        /// <summary>
        /// Gets or sets a value indicating whether callouts are moved or treated normally.
        /// </summary>
        /// <value>
        /// A value indicating whether callouts are moved or treated normally.
        /// </value>
        ///<seealso cref="MarkerCollision"/>
        public CalloutCollisionMode SliceLabelPositionMode
        {
            get
            {
                return (CalloutCollisionMode)this.GetValue(SliceLabelPositionModeProperty);
            }
            set
            {
                this.SetValue(SliceLabelPositionModeProperty, value);
                
            }
        }

        #endregion //SliceLabelPositionMode
        
      
        #region StartAngle

        /// <summary>
        /// Gets or sets the start angle position in degrees.
        /// </summary>
        /// <value>
        /// The start angle position in degrees.
        /// </value>
        ///<seealso cref="SweepDirection"/>
        public double StartAngle
        {
            get
            {
                return (double)this.GetValue(StartAngleProperty);
            }
            set
            {
                this.SetValue(StartAngleProperty, value);
                
            }
        }

        #endregion //StartAngle

        #region SweepDirection
        /// <summary>
        /// Gets or sets the pie chart sweep direction.
        /// </summary>
        /// <value>
        /// The pie chart sweep direction.
        /// </value>
        ///<seealso cref="StartAngle"/>
        public PieChartSweepDirection SweepDirection
        {
            get
            {
                return (PieChartSweepDirection)this.GetValue(SweepDirectionProperty);
            }
            set
            {
                this.SetValue(SweepDirectionProperty, value);
            }
        }

        #endregion //SweepDirection

        #region ValueAxisAbbreviateLargeNumbers

        /// <summary>
        /// Gets or sets a value indicating whether to abbreviate large data value with 'K'/'M'/'B' (for thousands/millions/billions).
        /// </summary>
        /// <value>A value indicating whether to abbreviate large data value with 'K'/'M'/'B' (for thousands/millions/billions).</value>
        public bool ValueAxisAbbreviateLargeNumbers
        {
            get
            {
                return (bool)this.GetValue(ValueAxisAbbreviateLargeNumbersProperty);
            }
            set
            {
                this.SetValue(ValueAxisAbbreviateLargeNumbersProperty, value);
                
            }
        }

        #endregion //ValueAxisAbbreviateLargeNumbers

        #region ValueAxisActualMaximum

        /// <summary>
        /// Gets a value indicating the actual maximum of the radial value axis.
        /// </summary>
        /// <value>A value indicating the actual maximum of the radial value axis.</value>
        public double ValueAxisActualMaximum
        {
            get
            {
                return (double)this.GetValue(ValueAxisActualMaximumProperty);
            }
            // The private setter lets only this class write the value. It goes through the key
            // because the public identifier of a read-only property cannot be written.
            private set
            {
                this.SetValue(ValueAxisActualMaximumPropertyKey, value);
                
            }
        }

        #endregion //ValueAxisActualMaximum

        #region ValueAxisActualMinimum

        /// <summary>
        /// Gets a value indicating the actual minimum of the radial value axis.
        /// </summary>
        /// <value>A value indicating the actual minimum of the axis.</value>
        public double ValueAxisActualMinimum
        {
            get
            {
                return (double)this.GetValue(ValueAxisActualMinimumProperty);
            }
            private set
            {
                this.SetValue(ValueAxisActualMinimumPropertyKey, value);
                
            }
        }

        #endregion //ValueAxisActualMinimum

        #region ValueAxisAutoRangeBufferMode

        /// <summary>
        /// Gets or sets a value indicating the mode of the value axis range buffer.
        /// </summary>
        /// <value>A value indicating the mode of the value axis buffer.</value>
        public AxisRangeBufferMode ValueAxisAutoRangeBufferMode
        {
            get
            {
                return (AxisRangeBufferMode)this.GetValue(ValueAxisAutoRangeBufferModeProperty);
            }
            set
            {
                this.SetValue(ValueAxisAutoRangeBufferModeProperty, value);
                
            }
        }

        #endregion //ValueAxisAutoRangeBufferMode

        #region ValueAxisFavorLabellingScaleEnd

        /// <summary>
        /// Gets or sets a value indicating whether the value axis favors labelling the last scale position.
        /// </summary>
        /// <value>
        /// A value indicating whether the value axis favors labelling the last scale position.
        /// </value>
        public bool ValueAxisFavorLabellingScaleEnd
        {
            get
            {
                return (bool)this.GetValue(ValueAxisFavorLabellingScaleEndProperty);
            }
            set
            {
                this.SetValue(ValueAxisFavorLabellingScaleEndProperty, value);
                
            }
        }

        #endregion //ValueAxisFavorLabellingScaleEnd

        #region ValueAxisInterval

        /// <summary>
        /// Gets or sets the interval to draw major ticks, gridlines, and labels on the value axis.
        /// </summary>
        /// <value>
        /// The interval to draw major ticks, gridlines, and labels on the value axis.
        /// </value>
        public double ValueAxisInterval
        {
            get
            {
                return (double)this.GetValue(ValueAxisIntervalProperty);
            }
            set
            {
                this.SetValue(ValueAxisIntervalProperty, value);
                
            }
        }

        #endregion //ValueAxisInterval

        #region ValueAxisIsLogarithmic

        /// <summary>
        /// Gets or sets a value indicating whether the value axis uses a logarithmic scale.
        /// </summary>
        /// <value>
        /// A Boolean value indicating whether the value axis uses a logarithmic scale.
        /// </value>
        public bool ValueAxisIsLogarithmic
        {
            get
            {
                return (bool)this.GetValue(ValueAxisIsLogarithmicProperty);
            }
            set
            {
                this.SetValue(ValueAxisIsLogarithmicProperty, value);
                
            }
        }

        #endregion //ValueAxisIsLogarithmic

        #region ValueAxisLogarithmBase

        /// <summary>
        /// Gets or sets the base of the logarithm used when ValueAxisIsLogarithmic is set to true.
        /// </summary>
        /// <value>The base of the logarithm used when ValueAxisIsLogarithmic is set to true.</value>
        ///<seealso cref="ValueAxisIsLogarithmic"/>
        public int ValueAxisLogarithmBase
        {
            get
            {
                return (int)this.GetValue(ValueAxisLogarithmBaseProperty);
            }
            set
            {
                this.SetValue(ValueAxisLogarithmBaseProperty, value);
                
            }
        }

        #endregion //ValueAxisLogarithmBase

        #region ValueAxisMaximumValue

        /// <summary>
        /// Gets or sets a value indicating the maximum value of the radial value axis.
        /// </summary>
        /// <value>A value indicating the maximum value of the radial value axis.</value>
        public double ValueAxisMaximumValue
        {
            get
            {
                return (double)this.GetValue(ValueAxisMaximumValueProperty);
            }
            set
            {
                this.SetValue(ValueAxisMaximumValueProperty, value);
                
            }
        }

        #endregion //ValueAxisMaximumValue

        #region ValueAxisMinimumValue

        /// <summary>
        /// Gets or sets a value indicating the minimum value of the radial value axis.
        /// </summary>
        /// <value>A value indicating the minimum value of the radial value axis.</value>
        public double ValueAxisMinimumValue
        {
            get
            {
                return (double)this.GetValue(ValueAxisMinimumValueProperty);
            }
            set
            {
                this.SetValue(ValueAxisMinimumValueProperty, value);
                
            }
        }

        #endregion //ValueAxisMinimumValue

        #region ValueAxisMinorInterval

        /// <summary>
        /// Gets or sets the interval to draw minor ticks and gridlines on the value axis.
        /// </summary>
        /// <value>
        /// The interval to draw minor ticks and gridlines on the value axis.
        /// </value>
        public double ValueAxisMinorInterval
        {
            get
            {
                return (double)this.GetValue(ValueAxisMinorIntervalProperty);
            }
            set
            {
                this.SetValue(ValueAxisMinorIntervalProperty, value);
                
            }
        }

        #endregion //ValueAxisMinorInterval

        #region ValueMemberPath

        /// <summary>
        /// Gets or sets a string indicating the property name of the ValueSource property that contains the pie slice value.
        /// </summary>
        /// <value>A string indicating the property name of the ValueSource property that contains the pie slice value.</value>
        public string ValueMemberPath
        {
            get
            {
                return (string)this.GetValue(ValueMemberPathProperty);
            }
            set
            {
                this.SetValue(ValueMemberPathProperty, value);
            }
        }

        #endregion //ValueMemberPath 

        #endregion //Public Properties


        #region Base class overrides

        #region ImplementationPropertyChanged


        /// <summary>The call back for all the implementation's property changes.</summary>
        /// <param name="propertyName">The name of the property that triggers the change</param>
        internal override void OnImplementation_PropertyChanged(string propertyName)
        {
            // A null or empty name means the whole engine state may have changed, so every
            // mirrored property is copied back.
            if (string.IsNullOrEmpty(propertyName))
            {
                // SetCurrentValue changes the effective value without replacing a local value or a
                // binding the caller set. A one-way binding keeps working after the engine adjusts
                // the value.
                this.SetCurrentValue(AngleAxisFavorLabellingScaleEndProperty, Implementation.AngleAxisFavorLabellingScaleEnd);
                // Writing back a value equal to the current one raises no change callback in WPF.
                // That ends the round trip from property to engine to property.
                this.SetCurrentValue(AngleAxisIntervalProperty, Implementation.AngleAxisInterval);
                this.SetCurrentValue(AngleAxisMinorIntervalProperty, Implementation.AngleAxisMinorInterval);
                this.SetCurrentValue(DarkSliceLabelColorProperty, Implementation.DarkSliceLabelColor);
                this.SetCurrentValue(InnerExtentProperty, Implementation.InnerExtent);
                this.SetCurrentValue(LabelMemberPathProperty, Implementation.LabelMemberPath);
                this.SetCurrentValue(LegendLabelMemberPathProperty, Implementation.LegendLabelMemberPath);
                this.SetCurrentValue(LegendOthersSliceLabelFormatProperty, Implementation.LegendOthersSliceLabelFormat);
                this.SetCurrentValue(LegendOthersSliceLabelFormatSpecifiersProperty, Implementation.LegendOthersSliceLabelFormatSpecifiers);
                this.SetCurrentValue(LegendSliceLabelContentModeProperty, Implementation.LegendSliceLabelContentMode);
                this.SetCurrentValue(LegendSliceLabelFormatProperty, Implementation.LegendSliceLabelFormat);
                this.SetCurrentValue(LegendSliceLabelFormatSpecifiersProperty, Implementation.LegendSliceLabelFormatSpecifiers);
                this.SetCurrentValue(LightSliceLabelColorProperty, Implementation.LightSliceLabelColor);
                this.SetCurrentValue(MarkerCollisionProperty, Implementation.MarkerCollision);
                this.SetCurrentValue(OthersCategoryTextProperty, Implementation.OthersCategoryText);
                this.SetCurrentValue(OthersCategoryThresholdProperty, Implementation.OthersCategoryThreshold);
                this.SetCurrentValue(OthersCategoryTypeProperty, Implementation.OthersCategoryType);
                this.SetCurrentValue(OthersSliceLabelFormatProperty, Implementation.OthersSliceLabelFormat);
                this.SetCurrentValue(OthersSliceLabelFormatSpecifiersProperty, Implementation.OthersSliceLabelFormatSpecifiers);
                this.SetCurrentValue(RadiusExtentProperty, Implementation.RadiusExtent);
                this.SetCurrentValue(SliceLabelContentModeProperty, Implementation.SliceLabelContentMode);
                this.SetCurrentValue(SliceLabelContentSeparatorProperty, Implementation.SliceLabelContentSeparator);
                this.SetCurrentValue(SliceLabelFormatProperty, Implementation.SliceLabelFormat);
                this.SetCurrentValue(SliceLabelFormatSpecifiersProperty, Implementation.SliceLabelFormatSpecifiers);
                this.SetCurrentValue(SliceLabelPositionModeProperty, Implementation.SliceLabelPositionMode);
                this.SetCurrentValue(StartAngleProperty, Implementation.StartAngle);
                this.SetCurrentValue(SweepDirectionProperty, Implementation.SweepDirection);
                this.SetCurrentValue(ValueAxisAbbreviateLargeNumbersProperty, Implementation.ValueAxisAbbreviateLargeNumbers);
                // Read-only properties cannot use SetCurrentValue with their key, so they are
                // written with SetValue through the private key.
                this.SetValue(ValueAxisActualMaximumPropertyKey, Implementation.ValueAxisActualMaximum);
                this.SetValue(ValueAxisActualMinimumPropertyKey, Implementation.ValueAxisActualMinimum);
                this.SetCurrentValue(ValueAxisAutoRangeBufferModeProperty, Implementation.ValueAxisAutoRangeBufferMode);
                this.SetCurrentValue(ValueAxisFavorLabellingScaleEndProperty, Implementation.ValueAxisFavorLabellingScaleEnd);
                this.SetCurrentValue(ValueAxisIntervalProperty, Implementation.ValueAxisInterval);
                this.SetCurrentValue(ValueAxisIsLogarithmicProperty, Implementation.ValueAxisIsLogarithmic);
                this.SetCurrentValue(ValueAxisLogarithmBaseProperty, Implementation.ValueAxisLogarithmBase);
                this.SetCurrentValue(ValueAxisMaximumValueProperty, Implementation.ValueAxisMaximumValue);
                this.SetCurrentValue(ValueAxisMinimumValueProperty, Implementation.ValueAxisMinimumValue);
                this.SetCurrentValue(ValueAxisMinorIntervalProperty, Implementation.ValueAxisMinorInterval);
                // A property added to the class but left out of this list would keep a stale value
                // after a full engine refresh.
                this.SetCurrentValue(ValueMemberPathProperty, Implementation.ValueMemberPath);
            }
            else
            {
                // Names not listed here are ignored by this class and left to the base class.
                switch (propertyName)
                {
                    case "AngleAxisFavorLabellingScaleEnd":
                        this.SetCurrentValue(AngleAxisFavorLabellingScaleEndProperty, Implementation.AngleAxisFavorLabellingScaleEnd);
                        break;
                    case "AngleAxisInterval":
                        this.SetCurrentValue(AngleAxisIntervalProperty, Implementation.AngleAxisInterval);
                        break;
                    case "AngleAxisMinorInterval":
                        this.SetCurrentValue(AngleAxisMinorIntervalProperty, Implementation.AngleAxisMinorInterval);
                        break;
                    case "DarkSliceLabelColor":
                        this.SetCurrentValue(DarkSliceLabelColorProperty, Implementation.DarkSliceLabelColor);
                        break;
                    case "InnerExtent":
                        this.SetCurrentValue(InnerExtentProperty, Implementation.InnerExtent);
                        break;
                    case "LabelMemberPath":
                        this.SetCurrentValue(LabelMemberPathProperty, Implementation.LabelMemberPath);
                        break;
                    case "LegendLabelMemberPath":
                        this.SetCurrentValue(LegendLabelMemberPathProperty, Implementation.LegendLabelMemberPath);
                        break;
                    case "LegendOthersSliceLabelFormat":
                        this.SetCurrentValue(LegendOthersSliceLabelFormatProperty, Implementation.LegendOthersSliceLabelFormat);
                        break;
                    case "LegendOthersSliceLabelFormatSpecifiers":
                        this.SetCurrentValue(LegendOthersSliceLabelFormatSpecifiersProperty, Implementation.LegendOthersSliceLabelFormatSpecifiers);
                        break;
                    case "LegendSliceLabelContentMode":
                        this.SetCurrentValue(LegendSliceLabelContentModeProperty, Implementation.LegendSliceLabelContentMode);
                        break;
                    case "LegendSliceLabelFormat":
                        this.SetCurrentValue(LegendSliceLabelFormatProperty, Implementation.LegendSliceLabelFormat);
                        break;
                    case "LegendSliceLabelFormatSpecifiers":
                        this.SetCurrentValue(LegendSliceLabelFormatSpecifiersProperty, Implementation.LegendSliceLabelFormatSpecifiers);
                        break;
                    case "LightSliceLabelColor":
                        this.SetCurrentValue(LightSliceLabelColorProperty, Implementation.LightSliceLabelColor);
                        break;
                    case "MarkerCollision":
                        this.SetCurrentValue(MarkerCollisionProperty, Implementation.MarkerCollision);
                        break;
                    case "OthersCategoryText":
                        this.SetCurrentValue(OthersCategoryTextProperty, Implementation.OthersCategoryText);
                        break;
                    case "OthersCategoryThreshold":
                        this.SetCurrentValue(OthersCategoryThresholdProperty, Implementation.OthersCategoryThreshold);
                        break;
                    case "OthersCategoryType":
                        this.SetCurrentValue(OthersCategoryTypeProperty, Implementation.OthersCategoryType);
                        break;
                    case "OthersSliceLabelFormat":
                        this.SetCurrentValue(OthersSliceLabelFormatProperty, Implementation.OthersSliceLabelFormat);
                        break;
                    case "OthersSliceLabelFormatSpecifiers":
                        this.SetCurrentValue(OthersSliceLabelFormatSpecifiersProperty, Implementation.OthersSliceLabelFormatSpecifiers);
                        break;
                    case "RadiusExtent":
                        this.SetCurrentValue(RadiusExtentProperty, Implementation.RadiusExtent);
                        break;
                    case "SliceLabelContentMode":
                        this.SetCurrentValue(SliceLabelContentModeProperty, Implementation.SliceLabelContentMode);
                        break;
                    case "SliceLabelContentSeparator":
                        this.SetCurrentValue(SliceLabelContentSeparatorProperty, Implementation.SliceLabelContentSeparator);
                        break;
                    case "SliceLabelFormat":
                        this.SetCurrentValue(SliceLabelFormatProperty, Implementation.SliceLabelFormat);
                        break;
                    case "SliceLabelFormatSpecifiers":
                        this.SetCurrentValue(SliceLabelFormatSpecifiersProperty, Implementation.SliceLabelFormatSpecifiers);
                        break;
                    case "SliceLabelPositionMode":
                        this.SetCurrentValue(SliceLabelPositionModeProperty, Implementation.SliceLabelPositionMode);
                        break;
                    case "StartAngle":
                        this.SetCurrentValue(StartAngleProperty, Implementation.StartAngle);
                        break;
                    case "SweepDirection":
                        this.SetCurrentValue(SweepDirectionProperty, Implementation.SweepDirection);
                        break;
                    case "ValueAxisAbbreviateLargeNumbers":
                        this.SetCurrentValue(ValueAxisAbbreviateLargeNumbersProperty, Implementation.ValueAxisAbbreviateLargeNumbers);
                        break;
                    case "ValueAxisActualMaximum":
                        // The same rule as in the full refresh applies: read-only mirrors are
                        // written through their keys.
                        this.SetValue(ValueAxisActualMaximumPropertyKey, Implementation.ValueAxisActualMaximum);
                        break;
                    case "ValueAxisActualMinimum":
                        this.SetValue(ValueAxisActualMinimumPropertyKey, Implementation.ValueAxisActualMinimum);
                        break;
                    case "ValueAxisAutoRangeBufferMode":
                        this.SetCurrentValue(ValueAxisAutoRangeBufferModeProperty, Implementation.ValueAxisAutoRangeBufferMode);
                        break;
                    case "ValueAxisFavorLabellingScaleEnd":
                        this.SetCurrentValue(ValueAxisFavorLabellingScaleEndProperty, Implementation.ValueAxisFavorLabellingScaleEnd);
                        break;
                    case "ValueAxisInterval":
                        this.SetCurrentValue(ValueAxisIntervalProperty, Implementation.ValueAxisInterval);
                        break;
                    case "ValueAxisIsLogarithmic":
                        this.SetCurrentValue(ValueAxisIsLogarithmicProperty, Implementation.ValueAxisIsLogarithmic);
                        break;
                    case "ValueAxisLogarithmBase":
                        this.SetCurrentValue(ValueAxisLogarithmBaseProperty, Implementation.ValueAxisLogarithmBase);
                        break;
                    case "ValueAxisMaximumValue":
                        this.SetCurrentValue(ValueAxisMaximumValueProperty, Implementation.ValueAxisMaximumValue);
                        break;
                    case "ValueAxisMinimumValue":
                        this.SetCurrentValue(ValueAxisMinimumValueProperty, Implementation.ValueAxisMinimumValue);
                        break;
                    case "ValueAxisMinorInterval":
                        this.SetCurrentValue(ValueAxisMinorIntervalProperty, Implementation.ValueAxisMinorInterval);
                        break;
                    case "ValueMemberPath":
                        this.SetCurrentValue(ValueMemberPathProperty, Implementation.ValueMemberPath);
                        break;
                }
            }

            // The mirrors are updated before the base runs and before notifications are raised.
            // Any listener reading these properties then sees the engine's new values.
            base.OnImplementation_PropertyChanged(propertyName);

            // Only single named changes are announced from here. A null or empty name matches no
            // case, so a full refresh raises no per-property notification in this class.
            switch (propertyName)
            {
                // The list covers every mirrored name. A name missing here would update the
                // property silently, without a notification.
                case "AngleAxisFavorLabellingScaleEnd":
                case "ValueAxisAbbreviateLargeNumbers":
                case "ValueAxisFavorLabellingScaleEnd":
                case "AngleAxisInterval":
                case "ValueAxisInterval":
                case "AngleAxisMinorInterval":
                case "LegendSliceLabelFormat":
                case "OthersSliceLabelFormat":
                case "SliceLabelPositionMode":
                case "ValueAxisActualMaximum":
                case "ValueAxisActualMinimum":
                case "ValueAxisIsLogarithmic":
                case "ValueAxisLogarithmBase":
                case "ValueAxisMinorInterval":
                case "DarkSliceLabelColor":
                case "InnerExtent":
                case "LabelMemberPath":
                case "MarkerCollision":
                case "ValueMemberPath":
                case "LegendLabelMemberPath":
                case "SliceLabelContentMode":
                case "ValueAxisMaximumValue":
                case "ValueAxisMinimumValue":
                case "LegendOthersSliceLabelFormat":
                case "ValueAxisAutoRangeBufferMode":
                case "LegendOthersSliceLabelFormatSpecifiers":
                case "LegendSliceLabelContentMode":
                case "LegendSliceLabelFormatSpecifiers":
                case "OthersSliceLabelFormatSpecifiers":
                case "LightSliceLabelColor":
                case "OthersCategoryText":
                case "OthersCategoryType":
                case "OthersCategoryThreshold":
                case "RadiusExtent":
                case "SliceLabelContentSeparator":
                case "SliceLabelFormatSpecifiers":
                case "SliceLabelFormat":
                case "StartAngle":
                case "SweepDirection":
                    // The name is passed through unchanged, so it must equal the public property
                    // name for change listeners to match it.
                    this.OnPropertyChanged(propertyName);
                    break;
            }
        }
        #endregion // ImplementationPropertyChanged

        #endregion // Base Class Overrides
    }

}
