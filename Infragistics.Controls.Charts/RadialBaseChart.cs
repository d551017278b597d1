using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Infragistics.Controls.Charts.DataAdapters;
using System.Runtime.CompilerServices;
using Infragistics.Controls.Primitives;
using System.Windows.Automation.Peers;
using PlatformMargin = System.Windows.Thickness;
using PlatformStyle = System.Windows.Style;
using System.Linq;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Represents CategoryChart for radial series 
	/// </summary>
	[WidgetAttribute]
	[WFWidgetAttribute("UltraRadialBaseChart", IsLicensed = true)]
	[WidgetDependencyPropertyAttribute]
	[XamWrapperAttribute]
	[XamWrapperWidgetAttribute("XamRadialBaseChart")]
	[XamWidgetAttribute("RadialBaseChartView")]
	[WidgetElementAttribute]
	[WpfWidgetAttribute("XamRadialBaseChart")]
	internal abstract class RadialBaseChart : DomainChart
	{
		#region Constants

		#region angleAxisLabel
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabel"/> dependency property.
		/// </summary>
		private const string AngleAxisLabelPropertyName = "AngleAxisLabel";
		#endregion // angleAxisLabel

		#region valueAxisLabel
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabel"/> dependency property.
		/// </summary>
		private const string ValueAxisLabelPropertyName = "ValueAxisLabel";
		#endregion // valueAxisLabel

		#region angleAxisGridStroke
		/// <summary>
		/// Identifies the <see cref="AngleAxisMajorStroke"/> dependency property.
		/// </summary>
		internal const string AngleAxisMajorStrokePropertyName = "AngleAxisMajorStroke";
		#endregion // angleAxisGridStroke

		#region valueAxisGridStroke
		/// <summary>
		/// Identifies the <see cref="ValueAxisMajorStroke"/> dependency property.
		/// </summary>
		private const string ValueAxisMajorStrokePropertyName = "ValueAxisMajorStroke";
		#endregion // valueAxisGridStroke

		#region angleAxisGridStrokeThickness
		/// <summary>
		/// Identifies the <see cref="AngleAxisMajorStrokeThickness"/> dependency property.
		/// </summary>
		internal const string AngleAxisMajorStrokeThicknessPropertyName = "AngleAxisMajorStrokeThickness";
		#endregion // angleAxisGridStrokeThickness

		#region valueAxisGridStrokeThickness
		/// <summary>
		/// Identifies the <see cref="ValueAxisMajorStrokeThickness"/> dependency property.
		/// </summary>
		private const string ValueAxisMajorStrokeThicknessPropertyName = "ValueAxisMajorStrokeThickness";
		#endregion // valueAxisGridStrokeThickness
		
		#region angleAxisMinorGridStrokeThickness
		/// <summary>
		/// Identifies the <see cref="AngleAxisMinorStrokeThickness"/> dependency property.
		/// </summary>
		private const string AngleAxisMinorStrokeThicknessPropertyName = "AngleAxisMinorStrokeThickness";
		#endregion // angleAxisMinorGridStrokeThickness

		#region valueAxisMinorGridStrokeThickness
		/// <summary>
		/// Identifies the <see cref="ValueAxisMinorStrokeThickness"/> dependency property.
		/// </summary>
		private const string ValueAxisMinorStrokeThicknessPropertyName = "ValueAxisMinorStrokeThickness";
		#endregion // valueAxisMinorGridStrokeThickness

		#region angleAxisStrips
		/// <summary>
		/// Identifies the <see cref="AngleAxisStrip"/> dependency property.
		/// </summary>
		private const string AngleAxisStripPropertyName = "AngleAxisStrip";
		#endregion // angleAxisStrips

		#region valueAxisStrips
		/// <summary>
		/// Identifies the <see cref="ValueAxisStrip"/> dependency property.
		/// </summary>
		private const string ValueAxisStripPropertyName = "ValueAxisStrip";
		#endregion // valueAxisStrips

		#region angleAxisStroke
		/// <summary>
		/// Identifies the <see cref="AngleAxisStroke"/> dependency property.
		/// </summary>
		private const string AngleAxisStrokePropertyName = "AngleAxisStroke";
		#endregion // angleAxisStroke

		#region valueAxisStroke
		/// <summary>
		/// Identifies the <see cref="ValueAxisStroke"/> dependency property.
		/// </summary>
		private const string ValueAxisStrokePropertyName = "ValueAxisStroke";
		#endregion // valueAxisStroke

		#region angleAxisStrokeThickness
		/// <summary>
		/// Identifies the <see cref="AngleAxisStrokeThickness"/> dependency property.
		/// </summary>
		private const string AngleAxisStrokeThicknessPropertyName = "AngleAxisStrokeThickness";
		#endregion // angleAxisStrokeThickness

		#region valueAxisStrokeThickness
		/// <summary>
		/// Identifies the <see cref="ValueAxisStrokeThickness"/> dependency property.
		/// </summary>
		private const string ValueAxisStrokeThicknessPropertyName = "ValueAxisStrokeThickness";
		#endregion // valueAxisStrokeThickness

		#region angleAxisTickLength
		/// <summary>
		/// Identifies the <see cref="AngleAxisTickLength"/> dependency property.
		/// </summary>
		private const string AngleAxisTickLengthPropertyName = "AngleAxisTickLength";
		#endregion // angleAxisTickLength

		#region valueAxisTickLength
		/// <summary>
		/// Identifies the <see cref="ValueAxisTickLength"/> dependency property.
		/// </summary>
		private const string ValueAxisTickLengthPropertyName = "ValueAxisTickLength";
		#endregion // valueAxisTickLength

		#region angleAxisTickStroke
		/// <summary>
		/// Identifies the <see cref="AngleAxisTickStroke"/> dependency property.
		/// </summary>
		private const string AngleAxisTickStrokePropertyName = "AngleAxisTickStroke";
		#endregion // angleAxisTickStroke

		#region valueAxisTickStroke
		/// <summary>
		/// Identifies the <see cref="ValueAxisTickStroke"/> dependency property.
		/// </summary>
		private const string ValueAxisTickStrokePropertyName = "ValueAxisTickStroke";
		#endregion // valueAxisTickStroke

		#region angleAxisTickStrokeThickness
		/// <summary>
		/// Identifies the <see cref="AngleAxisTickStrokeThickness"/> dependency property.
		/// </summary>
		private const string AngleAxisTickStrokeThicknessPropertyName = "AngleAxisTickStrokeThickness";
		#endregion // angleAxisTickStrokeThickness

		#region valueAxisTickStrokeThickness
		/// <summary>
		/// Identifies the <see cref="ValueAxisTickStrokeThickness"/> dependency property.
		/// </summary>
		private const string ValueAxisTickStrokeThicknessPropertyName = "ValueAxisTickStrokeThickness";
		#endregion // valueAxisTickStrokeThickness

		#region angleAxisTitle
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitle"/> dependency property.
		/// </summary>
		private const string AngleAxisTitlePropertyName = "AngleAxisTitle";
		#endregion // angleAxisTitle

		#region valueAxisTitle
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitle"/> dependency property.
		/// </summary>
		private const string ValueAxisTitlePropertyName = "ValueAxisTitle";
		#endregion // valueAxisTitle

		#region angleAxisMinorGridStroke
		/// <summary>
		/// Identifies the <see cref="AngleAxisMinorStroke"/> dependency property.
		/// </summary>
		private const string AngleAxisMinorStrokePropertyName = "AngleAxisMinorStroke";
		#endregion // angleAxisMinorGridStroke

		#region valueAxisMinorGridStroke
		/// <summary>
		/// Identifies the <see cref="ValueAxisMinorStroke"/> dependency property.
		/// </summary>
		private const string ValueAxisMinorStrokePropertyName = "ValueAxisMinorStroke";
		#endregion // valueAxisMinorGridStroke

		#region angleAxisLabelAngle
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelAngle"/> dependency property.
		/// </summary>
		private const string AngleAxisLabelAnglePropertyName = "AngleAxisLabelAngle";
		#endregion // angleAxisLabelAngle

		#region valueAxisLabelAngle
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelAngle"/> dependency property.
		/// </summary>
		private const string ValueAxisLabelAnglePropertyName = "ValueAxisLabelAngle";
		#endregion // valueAxisLabelAngle

		#region angleAxisExtent
		/// <summary>
		/// Identifies the <see cref="AngleAxisExtent"/> dependency property.
		/// </summary>
		private const string AngleAxisExtentPropertyName = "AngleAxisExtent";
		#endregion // angleAxisExtent

		#region valueAxisExtent
		/// <summary>
		/// Identifies the <see cref="ValueAxisExtent"/> dependency property.
		/// </summary>
		private const string ValueAxisExtentPropertyName = "ValueAxisExtent";
		#endregion // valueAxisExtent

		#region angleAxisTitleAngle
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleAngle"/> dependency property.
		/// </summary>
		private const string AngleAxisTitleAnglePropertyName = "AngleAxisTitleAngle";
		#endregion // angleAxisTitleAngle

		#region valueAxisTitleAngle
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleAngle"/> dependency property.
		/// </summary>
		private const string ValueAxisTitleAnglePropertyName = "ValueAxisTitleAngle";
		#endregion // valueAxisTitleAngle

		#region angleAxisInverted
		/// <summary>
		/// Identifies the <see cref="AngleAxisInverted"/> dependency property.
		/// </summary>
		private const string AngleAxisInvertedPropertyName = "AngleAxisInverted";
		#endregion // angleAxisInverted

		#region valueAxisInverted
		/// <summary>
		/// Identifies the <see cref="ValueAxisInverted"/> dependency property.
		/// </summary>
		private const string ValueAxisInvertedPropertyName = "ValueAxisInverted";
		#endregion // valueAxisInverted

		#region angleAxisTitleAlignment
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleAlignment"/> dependency property.
		/// </summary>
		private const string AngleAxisTitleAlignmentPropertyName = "AngleAxisTitleAlignment";
		#endregion // angleAxisTitleAlignment

		#region valueAxisTitleAlignment
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleAlignment"/> dependency property.
		/// </summary>
		private const string ValueAxisTitleAlignmentPropertyName = "ValueAxisTitleAlignment";
		#endregion // valueAxisTitleAlignment

		#region angleAxisLabelHorizontalAlignment
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelHorizontalAlignment"/> dependency property.
		/// </summary>
		private const string AngleAxisLabelHorizontalAlignmentPropertyName = "AngleAxisLabelHorizontalAlignment";
		#endregion // angleAxisLabelHorizontalAlignment

		#region valueAxisLabelHorizontalAlignment
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelHorizontalAlignment"/> dependency property.
		/// </summary>
		private const string ValueAxisLabelHorizontalAlignmentPropertyName = "ValueAxisLabelHorizontalAlignment";
		#endregion // valueAxisLabelHorizontalAlignment

		#region angleAxisLabelVerticalAlignment
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelVerticalAlignment"/> dependency property.
		/// </summary>
		private const string AngleAxisLabelVerticalAlignmentPropertyName = "AngleAxisLabelVerticalAlignment";
		#endregion // angleAxisLabelVerticalAlignment

		#region valueAxisLabelVerticalAlignment
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelVerticalAlignment"/> dependency property.
		/// </summary>
		private const string ValueAxisLabelVerticalAlignmentPropertyName = "ValueAxisLabelVerticalAlignment";
		#endregion // valueAxisLabelVerticalAlignment

		#region angleAxisLabelVisibility
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelVisibility"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelVisibilityPropertyName = "AngleAxisLabelVisibility";
		#endregion // angleAxisLabelVisibility

		#region valueAxisLabelVisibility
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelVisibility"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelVisibilityPropertyName = "ValueAxisLabelVisibility";
		#endregion // valueAxisLabelVisibility
		
		#region valueAxisLabelLocation
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelLocation"/> dependency property.
		/// </summary>
		private const string ValueAxisLabelLocationPropertyName = "ValueAxisLabelLocation";
		#endregion // valueAxisLabelLocation

		#region angleAxisLabelLocation
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelLocation"/> dependency property.
		/// </summary>
		private const string AngleAxisLabelLocationPropertyName = "AngleAxisLabelLocation";
		#endregion // angleAxisLabelLocation
		
		#region angleAxisLabelFormat
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelFormat"/> dependency property.
		/// </summary>
		private const string AngleAxisLabelFormatPropertyName = "AngleAxisLabelFormat";
		#endregion // angleAxisLabelFormat

		#region angleAxisLabelFormatSpecifiers
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelFormatSpecifiers"/> dependency property.
		/// </summary>
		private const string AngleAxisLabelFormatSpecifiersPropertyName = "AngleAxisLabelFormatSpecifiers";
		#endregion // angleAxisLabelFormatSpecifiers

		#region valueAxisLabelFormat
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelFormat"/> dependency property.
		/// </summary>
		private const string ValueAxisLabelFormatPropertyName = "ValueAxisLabelFormat";
		#endregion // valueAxisLabelFormat

		#region valueAxisLabelFormatSpecifiers
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelFormatSpecifiers"/> dependency property.
		/// </summary>
		private const string ValueAxisLabelFormatSpecifiersPropertyName = "ValueAxisLabelFormatSpecifiers";
		#endregion // valueAxisLabelFormatSpecifiers

		#region angleAxisLabelFontFamily
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelFontFamily"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelFontFamilyPropertyName = "AngleAxisLabelFontFamily";
		#endregion // angleAxisLabelFontFamily

        #region valueAxisLabelFontFamily
        /// <summary>
        /// Identifies the <see cref="ValueAxisLabelFontFamily"/> dependency property.
        /// </summary>
        protected const string ValueAxisLabelFontFamilyPropertyName = "ValueAxisLabelFontFamily";
        #endregion // valueAxisLabelFontFamily

        #region angleAxisLabelFontStretch
        /// <summary>
        /// Identifies the <see cref="AngleAxisLabelFontStretch"/> dependency property.
        /// </summary>
        protected const string AngleAxisLabelFontStretchPropertyName = "AngleAxisLabelFontStretch";
		#endregion // angleAxisLabelFontStretch

		#region valueAxisLabelFontStretch
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelFontStretch"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelFontStretchPropertyName = "ValueAxisLabelFontStretch";
		#endregion // valueAxisLabelFontStretch

		#region angleAxisLabelFontStyle
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelFontStyle"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelFontStylePropertyName = "AngleAxisLabelFontStyle";
		#endregion // angleAxisLabelFontStyle

		#region valueAxisLabelFontStyle
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelFontStyle"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelFontStylePropertyName = "ValueAxisLabelFontStyle";
		#endregion // valueAxisLabelFontStyle

		#region angleAxisLabelFontWeight
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelFontWeight"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelFontWeightPropertyName = "AngleAxisLabelFontWeight";
        #endregion // angleAxisLabelFontWeight

        #region valueAxisLabelFontWeight
        /// <summary>
        /// Identifies the <see cref="ValueAxisLabelFontWeight"/> dependency property.
        /// </summary>
        protected const string ValueAxisLabelFontWeightPropertyName = "ValueAxisLabelFontWeight";
		#endregion // valueAxisLabelFontWeight
		
		#region angleAxisLabelForeground
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelForeground"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelForegroundPropertyName = "AngleAxisLabelForeground";
		#endregion // angleAxisLabelForeground

		#region valueAxisLabelForeground
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelForeground"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelForegroundPropertyName = "ValueAxisLabelForeground";
		#endregion // valueAxisLabelForeground

		#region actualAngleAxisLabelForeground
		/// <summary>
		/// Identifies the <see cref="ActualAngleAxisLabelForeground"/> dependency property.
		/// </summary>
		protected const string ActualAngleAxisLabelForegroundPropertyName = "ActualAngleAxisLabelForeground";
		#endregion // actualAngleAxisLabelForeground

		#region actualValueAxisLabelForeground
		/// <summary>
		/// Identifies the <see cref="ActualValueAxisLabelForeground"/> dependency property.
		/// </summary>
		protected const string ActualValueAxisLabelForegroundPropertyName = "ActualValueAxisLabelForeground";
		#endregion // actualValueAxisLabelForeground

		#region angleAxisLabelMargin
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelMargin"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelMarginPropertyName = "AngleAxisLabelMargin";
		#endregion // angleAxisLabelMargin

		#region valueAxisLabelMargin
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelMargin"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelMarginPropertyName = "ValueAxisLabelMargin";
		#endregion // valueAxisLabelMargin

		#region angleAxisLabelOpacity
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelOpacity"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelOpacityPropertyName = "AngleAxisLabelOpacity";
		#endregion // angleAxisLabelOpacity

		#region valueAxisLabelOpacity
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelOpacity"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelOpacityPropertyName = "ValueAxisLabelOpacity";
		#endregion // valueAxisLabelOpacity

		#region angleAxisLabelPadding
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelPadding"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelPaddingPropertyName = "AngleAxisLabelPadding";
		#endregion // angleAxisLabelPadding

		#region valueAxisLabelPadding
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelPadding"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelPaddingPropertyName = "ValueAxisLabelPadding";
		#endregion // valueAxisLabelPadding
		
		#region angleAxisLabelTextDecorations
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelTextDecorations"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelTextDecorationsPropertyName = "AngleAxisLabelTextDecorations";
		#endregion // angleAxisLabelTextDecorations

		#region valueAxisLabelTextDecorations
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelTextDecorations"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelTextDecorationsPropertyName = "ValueAxisLabelTextDecorations";
		#endregion // valueAxisLabelTextDecorations

		#region angleAxisLabelTextWrapping
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelTextWrapping"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelTextWrappingPropertyName = "AngleAxisLabelTextWrapping";
		#endregion // angleAxisLabelTextWrapping

		#region valueAxisLabelTextWrapping
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelTextWrapping"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelTextWrappingPropertyName = "ValueAxisLabelTextWrapping";
		#endregion // valueAxisLabelTextWrapping

		#region angleAxisLabelFontSize
		/// <summary>
		/// Identifies the <see cref="AngleAxisLabelFontSize"/> dependency property.
		/// </summary>
		protected const string AngleAxisLabelFontSizePropertyName = "AngleAxisLabelFontSize";
		#endregion // angleAxisLabelFontSize

		#region valueAxisLabelFontSize
		/// <summary>
		/// Identifies the <see cref="ValueAxisLabelFontSize"/> dependency property.
		/// </summary>
		protected const string ValueAxisLabelFontSizePropertyName = "ValueAxisLabelFontSize";
		#endregion // valueAxisLabelFontSize

		#region angleAxisTitleFontFamily
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleFontFamily"/> dependency property.
		/// </summary>
		protected const string AngleAxisTitleFontFamilyPropertyName = "AngleAxisTitleFontFamily";
		#endregion // angleAxisTitleFontFamily

		#region valueAxisTitleFontFamily
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleFontFamily"/> dependency property.
		/// </summary>
		protected const string ValueAxisTitleFontFamilyPropertyName = "ValueAxisTitleFontFamily";
		#endregion // valueAxisTitleFontFamily

		#region angleAxisTitleFontStretch
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleFontStretch"/> dependency property.
		/// </summary>
		protected const string AngleAxisTitleFontStretchPropertyName = "AngleAxisTitleFontStretch";
		#endregion // angleAxisTitleFontStretch

		#region valueAxisTitleFontStretch
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleFontStretch"/> dependency property.
		/// </summary>
		protected const string ValueAxisTitleFontStretchPropertyName = "ValueAxisTitleFontStretch";
		#endregion // valueAxisTitleFontStretch

		#region angleAxisTitleFontStyle
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleFontStyle"/> dependency property.
		/// </summary>
		protected const string AngleAxisTitleFontStylePropertyName = "AngleAxisTitleFontStyle";
		#endregion // angleAxisTitleFontStyle

		#region valueAxisTitleFontStyle
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleFontStyle"/> dependency property.
		/// </summary>
		protected const string ValueAxisTitleFontStylePropertyName = "ValueAxisTitleFontStyle";
		#endregion // valueAxisTitleFontStyle

		#region angleAxisTitleFontWeight
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleFontWeight"/> dependency property.
		/// </summary>
		protected const string AngleAxisTitleFontWeightPropertyName = "AngleAxisTitleFontWeight";
		#endregion // angleAxisTitleFontWeight

		#region valueAxisTitleFontWeight
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleFontWeight"/> dependency property.
		/// </summary>
		protected const string ValueAxisTitleFontWeightPropertyName = "ValueAxisTitleFontWeight";
		#endregion // valueAxisTitleFontWeight

		#region angleAxisTitleForeground
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleForeground"/> dependency property.
		/// </summary>
		protected const string AngleAxisTitleForegroundPropertyName = "AngleAxisTitleForeground";
		#endregion // angleAxisTitleForeground

		#region valueAxisTitleForeground
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleForeground"/> dependency property.
		/// </summary>
		protected const string ValueAxisTitleForegroundPropertyName = "ValueAxisTitleForeground";
		#endregion // valueAxisTitleForeground

		#region angleAxisTitleMargin
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleMargin"/> dependency property.
		/// </summary>
		protected const string AngleAxisTitleMarginPropertyName = "AngleAxisTitleMargin";
		#endregion // angleAxisTitleMargin

		#region valueAxisTitleMargin
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleMargin"/> dependency property.
		/// </summary>
		protected const string ValueAxisTitleMarginPropertyName = "ValueAxisTitleMargin";
		#endregion // valueAxisTitleMargin

		#region angleAxisTitleOpacity
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleOpacity"/> dependency property.
		/// </summary>
		protected const string AngleAxisTitleOpacityPropertyName = "AngleAxisTitleOpacity";
		#endregion // angleAxisTitleOpacity

		#region valueAxisTitleOpacity
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleOpacity"/> dependency property.
		/// </summary>
		protected const string ValueAxisTitleOpacityPropertyName = "ValueAxisTitleOpacity";
		#endregion // valueAxisTitleOpacity

		#region angleAxisTitleFontSize
		/// <summary>
		/// Identifies the <see cref="AngleAxisTitleFontSize"/> dependency property.
		/// </summary>
		protected const string AngleAxisTitleFontSizePropertyName = "AngleAxisTitleFontSize";
		#endregion // angleAxisTitleFontSize

		#region valueAxisTitleFontSize
		/// <summary>
		/// Identifies the <see cref="ValueAxisTitleFontSize"/> dependency property.
		/// </summary>
		protected const string ValueAxisTitleFontSizePropertyName = "ValueAxisTitleFontSize";
		#endregion // valueAxisTitleFontSize

		#endregion // Constants

		#region Fields

		/// <summary>
		/// These backing fields hold the chart-level values, and they are copied onto the axes on
		/// initialization and on each change.
		/// </summary>
		private object _AngleAxisLabel;
		private object _ValueAxisLabel;
		private Brush _AngleAxisMajorStroke;
		private Brush _ValueAxisMajorStroke;
		/// <summary>
		/// Stroke thicknesses default to one unit converted by DeviceUtils.ToPixelUnits, which
		/// matches the WidgetDefaultNumber of 1 on the properties.
		/// </summary>
		private double _AngleAxisMajorStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private double _ValueAxisMajorStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private double _AngleAxisMinorStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private double _ValueAxisMinorStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private Brush _AngleAxisStrip;
		private Brush _ValueAxisStrip;
		private Brush _AngleAxisStroke;
		private Brush _ValueAxisStroke;
		private double _AngleAxisStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private double _ValueAxisStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private double _AngleAxisTickLength = DeviceUtils.ToPixelUnits(8);
		/// <summary>
		/// The value axis tick length defaults to 0, which means no ticks, while the angle axis
		/// uses 8.
		/// </summary>
		private double _ValueAxisTickLength;
		private Brush _AngleAxisTickStroke;
		private Brush _ValueAxisTickStroke;
		private double _AngleAxisTickStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private double _ValueAxisTickStrokeThickness = DeviceUtils.ToPixelUnits(1);
		private string _AngleAxisTitle;
		private string _ValueAxisTitle;
		private Brush _AngleAxisMinorStroke;
		private Brush _ValueAxisMinorStroke;
		private double _AngleAxisLabelAngle;
		private double _ValueAxisLabelAngle;
		/// <summary>
		/// Both extents default to 50, which matches the WidgetDefaultNumber of 50 on the
		/// properties.
		/// </summary>
		private double _AngleAxisExtent = 50;
		private double _ValueAxisExtent = 50;
		private double _AngleAxisTitleAngle;
		/// <summary>
		/// The value axis title defaults to -90 degrees, which matches its WidgetDefaultNumber.
		/// </summary>
		private double _ValueAxisTitleAngle = -90;
		private bool _AngleAxisInverted;
		private bool _ValueAxisInverted;
		private HorizontalAlignment _AngleAxisTitleAlignment = HorizontalAlignment.Center;
		private VerticalAlignment _ValueAxisTitleAlignment = VerticalAlignment.Center;
		private HorizontalAlignment _AngleAxisLabelHorizontalAlignment = HorizontalAlignment.Center;
		/// <summary>
		/// Value axis labels default to right alignment, and the location handler may later switch
		/// them to left.
		/// </summary>
		private HorizontalAlignment _ValueAxisLabelHorizontalAlignment = HorizontalAlignment.Right;
		/// <summary>
		/// Angle axis labels leave VerticalAlignment at the enum default, Top. The location handler
		/// later sets Top or Bottom.
		/// </summary>
		private VerticalAlignment _AngleAxisLabelVerticalAlignment;
		private VerticalAlignment _ValueAxisLabelVerticalAlignment = VerticalAlignment.Center;
		private Visibility _AngleAxisLabelVisibility;
		private Visibility _ValueAxisLabelVisibility;
		/// <summary>
		/// Both locations start as Auto and resolve per domain type when applied.
		/// </summary>
		private ValueAxisLabelLocation _ValueAxisLabelLocation = ValueAxisLabelLocation.Auto;
		private AngleAxisLabelLocation _AngleAxisLabelLocation = AngleAxisLabelLocation.Auto;
		private string _AngleAxisLabelFormat;
		private object[] _AngleAxisLabelFormatSpecifiers;
		private string _ValueAxisLabelFormat;
		private object[] _ValueAxisLabelFormatSpecifiers;
		private FontFamily _AngleAxisLabelFontFamily;
		private FontFamily _ValueAxisLabelFontFamily;
		private FontStretch _AngleAxisLabelFontStretch;
		private FontStretch _ValueAxisLabelFontStretch;
		private FontStyle _AngleAxisLabelFontStyle;
		private FontStyle _ValueAxisLabelFontStyle;
		private FontWeight _AngleAxisLabelFontWeight;
		private FontWeight _ValueAxisLabelFontWeight;
		private Brush _AngleAxisLabelForeground;
		private Brush _ValueAxisLabelForeground;
		private Brush _ActualAngleAxisLabelForeground;
		private Brush _ActualValueAxisLabelForeground;
		private PlatformMargin _AngleAxisLabelMargin;
		private PlatformMargin _ValueAxisLabelMargin;
		/// <summary>
		/// Opacities start at 1, fully opaque, while the font size fields start at 0.
		/// </summary>
		private double _AngleAxisLabelOpacity = 1;
		private double _ValueAxisLabelOpacity = 1;
		private PlatformMargin _AngleAxisLabelPadding;
		private PlatformMargin _ValueAxisLabelPadding;
		private TextDecorationCollection _AngleAxisLabelTextDecorations;
		private TextDecorationCollection _ValueAxisLabelTextDecorations;
		private TextWrapping _AngleAxisLabelTextWrapping;
		private TextWrapping _ValueAxisLabelTextWrapping;
		private double _AngleAxisLabelFontSize;
		private double _ValueAxisLabelFontSize;
		private FontFamily _AngleAxisTitleFontFamily;
		private FontFamily _ValueAxisTitleFontFamily;
		private FontStretch _AngleAxisTitleFontStretch;
		private FontStretch _ValueAxisTitleFontStretch;
		private FontStyle _AngleAxisTitleFontStyle;
		private FontStyle _ValueAxisTitleFontStyle;
		private FontWeight _AngleAxisTitleFontWeight;
		private FontWeight _ValueAxisTitleFontWeight;
		private Brush _AngleAxisTitleForeground;
		private Brush _ValueAxisTitleForeground;
		private PlatformMargin _AngleAxisTitleMargin;
		private PlatformMargin _ValueAxisTitleMargin;
		private double _AngleAxisTitleOpacity = 1;
		private double _ValueAxisTitleOpacity = 1;
		private double _AngleAxisTitleFontSize;
		private double _ValueAxisTitleFontSize;

		#endregion // Fields

		#region Constructor
		/// <summary>
		/// Creates a new instance of the radial base chart.
		/// </summary>
		protected RadialBaseChart()
		{
		}
		#endregion // Constructor

		#region Methods

		#region Public

        #region GetScaledAngle
        /// <summary>
        /// Gets the angle of a scaled angular data value 
        /// </summary> 
        /// <param name="unscaledValue">The scaled angular data value for which to obtain the angle.</param> 
        /// <returns>The angle corresponding to the data value.</returns> 
        [TreatAsPXAttribute]
	    public double GetScaledAngle(double unscaledValue)
	    {
	        // The result depends on the chart's current WindowRect and Viewport, so the same data
	        // value maps to a different angle after a zoom or resize. Inversion comes from the
	        // axis itself, not from AngleAxisInverted, so it reflects whatever was last pushed to
	        // the axis.
	        Axis angleAxis = this.GetAngleAxis();
	        return angleAxis.GetScaledValue(unscaledValue, new ScalerParams(this.WindowRect, this.Viewport, angleAxis.IsInverted));
	    }
        #endregion //GetScaledAngle

        #region GetUnscaledAngle
        /// <summary>
        /// Gets the unscaled angular value of a given angle. 
        /// </summary> 
        /// <param name="scaledValue">The angle for which to obtain the unscaled angular data value.</param> 
        /// <returns>The unscaled angular data value corresponding to the angle.</returns> 
        public double GetUnscaledAngle(double scaledValue)
	    {
	        // This is the inverse of GetScaledAngle under the same WindowRect, Viewport and
	        // inversion, so a round trip only holds while those stay unchanged.
	        Axis angleAxis = this.GetAngleAxis();
	        return angleAxis.GetUnscaledValue(scaledValue, new ScalerParams(this.WindowRect, this.Viewport, angleAxis.IsInverted));
	    }
        #endregion //GetUnscaledAngle

        #region GetScaledValue
        /// <summary>
        /// Gets the radius of a given value
        /// </summary> 
        /// <param name="unscaledValue">The scaled angular data value for which to obtain the radius.</param> 
        /// <returns>The radius corresponding to the data value.</returns> 
        [TreatAsPXAttribute]
	    public double GetScaledValue(double unscaledValue)
	    {
	        // The radius is measured against the current WindowRect and Viewport, so it changes
	        // with zoom and layout as well as with the data value.
	        Axis valueAxis = GetValueAxis();
	        return valueAxis.GetScaledValue(unscaledValue, new ScalerParams(this.WindowRect, this.Viewport, valueAxis.IsInverted));
	    }
        #endregion //GetScaledValue

        #region GetUnscaledValue
        /// <summary>
        /// Gets the unscaled angular value of a given radius. 
        /// </summary> 
        /// <param name="scaledValue">The radius for which to obtain the unscaled angular data value.</param> 
        /// <returns>The unscaled angular data value corresponding to the radius.</returns> 
        public double GetUnscaledValue([TreatAsPXAttribute]double scaledValue)
	    {
	        // This is the inverse of GetScaledValue under the same window, viewport and inversion
	        // state.
	        Axis valueAxis = GetValueAxis();
	        return valueAxis.GetUnscaledValue(scaledValue, new ScalerParams(this.WindowRect, this.Viewport, valueAxis.IsInverted));
	    }
        #endregion // GetUnscaledValue

        #endregion // Public
        #region Protected

        #region ReleaseChart
        /// <summary>
        /// Unbinds the <see cref="XamDataChart"/> chart from the chart.
        /// </summary>
        /// <param name="dataChart">The <see cref="XamDataChart"/> to release.</param>
        protected override void ReleaseChart(XamDataChart dataChart)
        {
            // The base release runs before the null check, so it always sees the chart argument,
            // even when that argument is null.
            base.ReleaseChart(dataChart);
            if (dataChart == null) return;

			// Axes can be null on a chart that was never initialized, and then there is nothing to
			// detach.
			if (dataChart.Axes != null)
			{
				// Both axes are resolved before any removal, so each one is looked up
				// independently of the other.
				Axis angleAxis = GetAngleAxis();
				Axis valueAxis = GetValueAxis();

				// The Contains checks make release safe to call twice, and safe when an axis was
				// never added or was already taken off by other code.
				if (dataChart.Axes.Contains(angleAxis))
				{
					dataChart.Axes.Remove(angleAxis);
				}
				if (dataChart.Axes.Contains(valueAxis))
				{
					dataChart.Axes.Remove(valueAxis);
				}
			}
        }
        #endregion // ReleaseChart

        #region GetAngleAxisLabel
        /// <summary>
        /// Gets the label path for the angle axis from the first data series that provides a matching hint.
        /// </summary>
        /// <param name="xAxis">The angle axis.</param>
        /// <param name="dataSeries">The data series to search.</param>
        /// <returns>The label path wrapped in braces, or null if no series provides one.</returns>
        internal static string GetAngleAxisLabel(CategoryAxisBase xAxis, IEnumerable<DataSeries> dataSeries)
        {
            // Only the first series that offers a SeriesLabel hint is used. An empty sequence, or
            // one with no such hint, yields null.
            foreach (DataSeries series in dataSeries)
            {
                DataSeriesMemberPathHint hint = series.FindMatchingHint(DataSeriesIntent.SeriesLabel);
                if (hint != null)
                {
                    string path = hint.Path;
                    // The path is wrapped in braces to form a binding-style label, for example a
                    // hint path "Country" becomes "{Country}".
                    path = "{" + path + "}";
                    return path;
                }
            }
            return null;
        }
        #endregion // GetAngleAxisLabel

        #region RepopulateSeriesBasedOn
        /// <summary>
        /// Repopulates the <see cref="XamDataChart"/> series based on the specified <see cref="DataSeries"/>
        /// </summary>
        /// <param name="ds">The specified <see cref="DataSeries"/>.</param>
        protected override void RepopulateSeriesBasedOn(DataSeries ds)
        {
            // A series type is resolved first because the created series, and its title, both
            // depend on it.
            DataSeriesType type = this.GetSeriesType(ds);
            var ser = CreateSeries(ds, type);
            // A null series means this data series is not charted at all. Nothing is added and no
            // data source is requested.
            if (ser == null)
            {
                return;
            }

            ser.ItemsSource = GetDataSource(ds);

            // The highlighted source is only assigned when highlight data exists, so the series
            // keeps its default highlight source otherwise.
            if (ds.HighlightedData != null)
            {
                ser.HighlightedItemsSource = GetHighlightedDataSource(ds);
            }

            ((FrameworkElement)ser).Name = GetSeriesName(ds);
            ser.Title = GetSeriesTitle(ds, type);
            ser.ShowDefaultTooltip = true;

            // The series is added last, after its source, name and title are set, so the chart
            // never holds a half-configured series.
            this.DataChart.Series.Add(ser);
        }
        #endregion // RepopulateSeriesBasedOn

        #region OnAngleAxis
        /// <summary>
        /// Performs the given action on the angle axis.
        /// </summary>
        /// <param name="action">The action to be performed on the angle axis.</param>
        protected virtual void OnAngleAxis([Unowned] Action<Axis> action)
        {
            // No property name is passed, which tells overrides the change was not tied to a
            // specific property.
            this.OnAngleAxis(action, null);
        }
        #endregion // OnAngleAxis
        #region OnAngleAxisDefault
        /// <summary>
        /// Performs the given action on the angle axis.
        /// </summary>
        /// <param name="action">The action to be performed on the angle axis.</param>
        /// <param name="propertyName">Name of property that was changed to trigger this method</param>
        protected virtual void OnAngleAxis([Unowned] Action<Axis> action, string propertyName)
        {
            // The action runs on whatever the abstract resolver returns, and that can include null
            // when the subclass has no axis yet.
            Axis angleAxis = this.GetAngleAxis();
            action(angleAxis);
        }
        #endregion // OnAngleAxis
        #region OnAngleAxisDefault
        /// <summary>
        /// The subclass owns the angle axis. Every method here resolves it through this call
        /// instead of caching it.
        /// </summary>
        [JAVAClientNameAttribute("resolveAngleAxis")]
        protected abstract Axis GetAngleAxis();

        [JAVAClientNameAttribute("resolveValueAxis")]
        protected abstract Axis GetValueAxis();
		#endregion // OnAngleAxisDefault
		#region OnValueAxis
		/// <summary>
		/// Performs the given action on the value axis.
		/// </summary>
		/// <param name="action">The action to be performed on the value axis.</param>
		/// <param name="subCharts">Whether to act on sub charts or not.</param>
		protected virtual void OnValueAxis([Unowned] Action<Axis> action, bool subCharts)
		{
			// The subCharts flag is accepted but not used here. It matters only to overrides.
			action(this.GetValueAxis());
		}
		#endregion // OnValueAxis
		#region OnValueAxis
		/// <summary>
		/// Performs the given action on the value axis.
		/// </summary>
		/// <param name="action">The action to be performed on the value axis.</param>
		protected virtual void OnValueAxis([Unowned] Action<Axis> action)
		{
			// The single-argument form defaults to including sub charts. ValueAxisTitle below is
			// the one caller that opts out.
			this.OnValueAxis(action, true);
		}

        #endregion // OnValueAxis

        #region ForAllAxes
        /// <summary>
        /// Invokes the given action for all known axes
        /// </summary>
        /// <param name="action">The action to invoke</param>
        protected override void ForAllAxes([Unowned] Action<Axis> action, bool subCharts)
        {
            // The angle axis is always handled before the value axis, and the value axis honours
            // the caller's subCharts flag.
            this.OnAngleAxis(action);
            this.OnValueAxis(action, subCharts);
        }
        #endregion // ForAllAxes

        #region OnAngleAxisTitle
        /// <summary>
        /// Performs the given action on the angle axis title.
        /// </summary>
        /// <param name="action">The action to be performed on the angle axis title.</param>
        protected virtual void OnAngleAxisTitle([Unowned] Action<TitleSettings> action)
        {
            var angleAxis = this.GetAngleAxis();

            // A null axis is ignored inside ApplyTitleSetting, so this is a no-op before the axis
            // exists.
            this.ApplyTitleSetting(angleAxis, action);
        }
        #endregion // OnAngleAxisTitle
        #region OnValueAxisTitle
        /// <summary>
        /// Performs the given action on the value axis title.
        /// </summary>
        /// <param name="action">The action to be performed on the value axis title.</param>
        protected virtual void OnValueAxisTitle([Unowned] Action<TitleSettings> action)
        {
            var valueAxis = this.GetValueAxis();
            this.ApplyTitleSetting(valueAxis, action);
        } 
        #endregion // OnValueAxisTitle
        #region OnValueAxisLabel
          /// <summary>
        /// Performs the given action on the value axis labels.
        /// </summary>
        /// <param name="action">The action to be performed on the value axis labels.</param>
        protected virtual void OnValueAxisLabel([Unowned] Action<AxisLabelSettings> action)
        {
            var valueAxis = this.GetValueAxis();
            // Settings are created or unfrozen on demand before the action runs, so callers never
            // have to check for null or frozen settings.
            this.ApplyLabelSetting(valueAxis, action);
        }
        #endregion // OnValueAxisLabel
        #region OnAngleAxisLabel
          /// <summary>
        /// Performs the given action on the angle axis labels.
        /// </summary>
        /// <param name="action">The action to be performed on the angle axis labels.</param>
        protected virtual void OnAngleAxisLabel([Unowned] Action<AxisLabelSettings> action)
        {
            var angleAxis = this.GetAngleAxis();
            this.ApplyLabelSetting(angleAxis, action);
        }
		#endregion // OnAngleAxisLabel

		#region InitializeChart
		/// <summary>
        /// Initializes the chart
        /// </summary>
        /// <param name="dataChart">The chart to be initialized</param>
        protected override void InitializeChart(XamDataChart dataChart)
		{
			base.InitializeChart(dataChart);

            // Axes are only added when the chart being initialized is this chart's own DataChart.
            // Initializing any other chart leaves its axes untouched.
            if (dataChart == this.DataChart)
            {
                // The angle axis is added before the value axis. ReleaseChart removes them in the
                // same order.
                this.DataChart.Axes.Add(this.GetAngleAxis());
                this.DataChart.Axes.Add(this.GetValueAxis());
            }
        }
        #endregion // InitializeChart

        #region InitializeAngleAxis

        /// <summary>
        /// Initializes the angle axis.
        /// </summary>
        /// <param name="angleAxis">The angle axis to be initialized.</param>
        protected virtual void InitializeAngleAxis(Axis angleAxis)
        {
            // Every axis property is copied from the chart's current values, so a rebuilt axis
            // picks up settings changed before it existed.
            angleAxis.MajorStroke = this.AngleAxisMajorStroke;
            angleAxis.MajorStrokeThickness = this.AngleAxisMajorStrokeThickness;
            angleAxis.MinorStroke = this.AngleAxisMinorStroke;
            angleAxis.MinorStrokeThickness = this.AngleAxisMinorStrokeThickness;
            angleAxis.Stroke = this.AngleAxisStroke;
            angleAxis.StrokeThickness = this.AngleAxisStrokeThickness;
            angleAxis.Strip = this.AngleAxisStrip;
            angleAxis.TickLength = this.AngleAxisTickLength;
            angleAxis.TickStroke = this.AngleAxisTickStroke;
            angleAxis.TickStrokeThickness = this.AngleAxisTickStrokeThickness;
            // Enhanced interval management is always on for the angle axis, and it has no
            // chart-level property of its own.
            angleAxis.UseEnhancedIntervalManagement = true;
            // Both annotation flags follow the single ShouldAvoidAxisAnnotationCollisions setting.
            angleAxis.ShouldAvoidAnnotationCollisions = this.ShouldAvoidAxisAnnotationCollisions;
            angleAxis.ShouldKeepAnnotationsInView = this.ShouldAvoidAxisAnnotationCollisions;

            // The title is set only when this is the chart's own angle axis, so an overriding
            // caller that passes another axis keeps that axis's title.
            if (angleAxis == this.GetAngleAxis())
            {
                angleAxis.Title = this.AngleAxisTitle;
            }

            angleAxis.Label = this.AngleAxisLabel;



            angleAxis.LabelFormat = this.AngleAxisLabelFormat;
            angleAxis.LabelFormatSpecifiers = this.AngleAxisLabelFormatSpecifiers;

            // Each label change goes through ApplyLabelSetting, which replaces frozen settings
            // with a clone. Assigning directly would hit a frozen object.
            this.ApplyLabelSetting(angleAxis, (settings) =>
            {
                settings.Angle = this.AngleAxisLabelAngle;
            });

            this.ApplyLabelSetting(angleAxis, (settings) =>
            {
                // The extent is compared first, so an axis already at the right extent is not
                // assigned again and raises no change.
                if (settings.Extent != this.AngleAxisExtent)
                    settings.Extent = this.AngleAxisExtent;
            });

            this.ApplyLabelSetting(angleAxis, (settings) =>
            {
                settings.HorizontalAlignment = this.AngleAxisLabelHorizontalAlignment;
            });

            this.ApplyLabelSetting(angleAxis, (settings) =>
            {
                settings.VerticalAlignment = this.AngleAxisLabelVerticalAlignment;
            });

            this.ApplyLabelSetting(angleAxis, (settings) =>
            {
                settings.Visibility = this.AngleAxisLabelVisibility;
            });

            this.ApplyLabelSetting(angleAxis, (settings) =>
            {
                // AngleAxisLabelLocation.Auto resolves to OutsideBottom. See Resolve.
                settings.Location = this.Resolve(this.AngleAxisLabelLocation);
            });

            this.ApplyTitleSetting(angleAxis, (settings) =>
            {
                settings.HorizontalAlignment = this.AngleAxisTitleAlignment;
            });

            this.ApplyTitleSetting(angleAxis, (settings) =>
            {
                settings.Angle = this.AngleAxisTitleAngle;
            });

            // The platform step runs last. It re-applies label angle and location with the same
            // values, and it adds fonts, colors, margins and the title styling.
            InitializeAngleAxisOverridePlatform(angleAxis);
        }
        #endregion // InitializeAngleAxis
        #region InitializeValueAxis
        /// <summary>
        /// Initializes the value axis.
        /// </summary>
        /// <param name="valueAxis">The value axis to be initialized.</param>
        protected virtual void InitializeValueAxis(Axis valueAxis)
        {
            // Unlike the angle axis path, this method tolerates a null value axis and does
            // nothing.
            if (valueAxis == null) return;

            valueAxis.ShouldAvoidAnnotationCollisions = this.ShouldAvoidAxisAnnotationCollisions;
            valueAxis.ShouldKeepAnnotationsInView = this.ShouldAvoidAxisAnnotationCollisions;

            this.ApplyLabelSetting(valueAxis, (settings) =>
            {
                settings.Angle = this.ValueAxisLabelAngle;
            });

            this.ApplyLabelSetting(valueAxis, (settings) =>
            {
                if (settings.Extent != this.ValueAxisExtent)
                    settings.Extent = this.ValueAxisExtent;
            });

            this.ApplyLabelSetting(valueAxis, (settings) =>
            {
                settings.HorizontalAlignment = this.ValueAxisLabelHorizontalAlignment;
            });

            this.ApplyLabelSetting(valueAxis, (settings) =>
            {
                settings.VerticalAlignment = this.ValueAxisLabelVerticalAlignment;
            });

            this.ApplyLabelSetting(valueAxis, (settings) =>
            {
                settings.Visibility = this.ValueAxisLabelVisibility;
            });

            this.ApplyLabelSetting(valueAxis, (settings) =>
            {
                // ValueAxisLabelLocation.Auto resolves by DomainType. Financial charts get
                // OutsideRight and all others get OutsideLeft.
                settings.Location = this.Resolve(this.ValueAxisLabelLocation);
            });

            

            // The value axis title is aligned vertically, while the angle axis title is aligned
            // horizontally.
            this.ApplyTitleSetting(valueAxis, (settings) =>
            {
                settings.VerticalAlignment = this.ValueAxisTitleAlignment;
            });

            this.ApplyTitleSetting(valueAxis, (settings) =>
            {
                settings.Angle = this.ValueAxisTitleAngle;
            });

            valueAxis.MajorStroke = this.ValueAxisMajorStroke;
            valueAxis.MajorStrokeThickness = this.ValueAxisMajorStrokeThickness;
            valueAxis.MinorStroke = this.ValueAxisMinorStroke;
            valueAxis.MinorStrokeThickness = this.ValueAxisMinorStrokeThickness;
            valueAxis.Stroke = this.ValueAxisStroke;
            valueAxis.StrokeThickness = this.ValueAxisStrokeThickness;
            valueAxis.Strip = this.ValueAxisStrip;
            valueAxis.TickLength = this.ValueAxisTickLength;
            valueAxis.TickStroke = this.ValueAxisTickStroke;
            valueAxis.TickStrokeThickness = this.ValueAxisTickStrokeThickness;

            // The title is applied only to the chart's own value axis, the same rule as for the
            // angle axis.
            if (valueAxis == this.GetValueAxis())
            {
                valueAxis.Title = this.ValueAxisTitle;
            }

            valueAxis.Label = this.ValueAxisLabel;
            valueAxis.LabelFormat = this.ValueAxisLabelFormat;
            valueAxis.LabelFormatSpecifiers = this.ValueAxisLabelFormatSpecifiers;

            // The platform step runs after everything above, so its label and title values win
            // where they overlap.
            InitializeValueAxisOverridePlatform(valueAxis);
        } 
		#endregion // InitializeValueAxis
		#region InitializeAxes
		/// <summary>
        /// Initializes the axes.
        /// </summary>
        protected override void InitializeAxes()
        {
            // The base axes are set up first. The angle and value axes then receive this chart's
            // settings on top.
            base.InitializeAxes();

            this.InitializeAngleAxis(this.GetAngleAxis());
            this.InitializeValueAxis(this.GetValueAxis());
        }
        #endregion // InitializeAxes
        #region ApplyLabelSetting
        /// <summary>
        /// Applies a setting to an axis label.
        /// </summary>
        /// <param name="axis">The related to the label axis.</param>
        /// <param name="action">The action to perform on the setting.</param>
        protected virtual void ApplyLabelSetting(Axis axis,
                                                               [Unowned] Action<AxisLabelSettings> action)
        {
            // A null axis is ignored, so callers can run this before the subclass has created its
            // axes.
            if (axis == null) return;

            // Missing settings are created lazily and seeded with the axis's own defaults, so the
            // first property changed does not reset the others to blank values.
            if (axis.LabelSettings == null)
            {
                axis.LabelSettings = new AxisLabelSettings();
                axis.LabelSettings.Angle = axis.GetDefaultLabelSettingsAngle();
                axis.LabelSettings.Margin = new PlatformMargin(axis.GetDefaultLabelSettingsLeftMargin(),
                                                                           axis.GetDefaultLabelSettingsTopMargin(),
                                                                           axis.GetDefaultLabelSettingsRightMargin(),
                                                                           axis.GetDefaultLabelSettingsBottomMargin());
                axis.LabelSettings.HorizontalAlignment = axis.GetDefaultLabelSettingsHorizontalAlignment();
                axis.LabelSettings.Location = axis.GetDefaultLabelSettingsLocation();
                axis.LabelSettings.VerticalAlignment = axis.GetDefaultLabelSettingsVerticalAlignment();
            }

            // Frozen settings cannot be changed, so a clone replaces them on the axis before the
            // action writes to it.
            if (axis.LabelSettings.IsFrozen)
            {
                axis.LabelSettings = axis.LabelSettings.Clone() as AxisLabelSettings;
            }

            // The action always receives the settings object currently held by the axis, never a
            // detached copy.
            action(axis.LabelSettings);
        }
        #endregion // ApplyLabelSetting
        #region ApplyTitleSetting

        /// <summary>
        /// Applies a setting to an axis title.
        /// </summary>
        /// <param name="axis">The related to the title axis.</param>
        /// <param name="action">The action to perform on the setting.</param>
        protected virtual void ApplyTitleSetting(Axis axis, [Unowned] Action<TitleSettings> action)
        {
            // A null axis is ignored, which matches ApplyLabelSetting.
            if (axis == null) return;

            if (axis.TitleSettings == null)
            {
                // New title settings take their margin, angle and both alignments from the axis
                // defaults before any caller value is applied.
                axis.TitleSettings = new TitleSettings();

                axis.TitleSettings.Margin = new PlatformMargin(axis.GetDefaultTitleSettingsLeftMargin(),
                    axis.GetDefaultTitleSettingsTopMargin(), axis.GetDefaultTitleSettingsRightMargin(),
                    axis.GetDefaultTitleSettingsBottomMargin());
                axis.TitleSettings.Angle = axis.GetDefaultTitleSettingsAngle();
                axis.TitleSettings.HorizontalAlignment = axis.GetDefaultTitleSettingsHorizontalAlignment();
				axis.TitleSettings.VerticalAlignment = axis.GetDefaultTitleSettingsVerticalAlignment();
			}

            // A frozen title settings object is swapped for a clone so that the write below can
            // succeed.
            if (axis.TitleSettings.IsFrozen)
            {
                axis.TitleSettings = axis.TitleSettings.Clone() as TitleSettings;
            }

            action(axis.TitleSettings);
        }
		#endregion // ApplyTitleSetting

		#region OnPropertyUpdated
		/// <summary>
		/// Called when a dependency property is updated
		/// </summary>
		/// <param name="propertyName">The name of the updated property</param>
		/// <param name="oldValue">The old property value.</param>
		/// <param name="newValue">The new property value.</param>
		protected override void OnPropertyUpdated(string propertyName,
													object oldValue,
													object newValue)
		{
			// The base handles its own properties first. The switch below only forwards this
			// chart's axis properties.
			base.OnPropertyUpdated(propertyName,
										oldValue,
										newValue);

            // Names that do not match any case fall through with no effect here. Font, colour and
            // margin names are handled in PropertyUpdatedOverridePlatform.
            switch (propertyName)
            {
                case AngleAxisLabelAnglePropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.Angle = this.AngleAxisLabelAngle;
                    });
                    break;
                case ValueAxisLabelAnglePropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.Angle = this.ValueAxisLabelAngle;
                    });
                    break;
                case AngleAxisLabelHorizontalAlignmentPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.HorizontalAlignment = this.AngleAxisLabelHorizontalAlignment;
                    });
                    break;
                case ValueAxisLabelHorizontalAlignmentPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.HorizontalAlignment = this.ValueAxisLabelHorizontalAlignment;
                    });
                    break;
                case AngleAxisLabelVerticalAlignmentPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.VerticalAlignment = this.AngleAxisLabelVerticalAlignment;
                    });
                    break;
                case ValueAxisLabelVerticalAlignmentPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.VerticalAlignment = this.ValueAxisLabelVerticalAlignment;
                    });
                    break;
                case AngleAxisLabelVisibilityPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.Visibility = this.AngleAxisLabelVisibility;
                    });
                    break;
                case ValueAxisLabelVisibilityPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.Visibility = this.ValueAxisLabelVisibility;
                    });
                    break;
                case AngleAxisLabelPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.Label = this.AngleAxisLabel;
                    });
                    break;
                case ValueAxisLabelPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.Label = this.ValueAxisLabel;
                    });
                    break;

                case AngleAxisLabelFormatPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.LabelFormat = this.AngleAxisLabelFormat;
                    });
                    break;
                case AngleAxisLabelFormatSpecifiersPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.LabelFormatSpecifiers = this.AngleAxisLabelFormatSpecifiers;
                    });
                    break;
                case ValueAxisLabelFormatPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.LabelFormat = this.ValueAxisLabelFormat;
                    });
                    break;
                case ValueAxisLabelFormatSpecifiersPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.LabelFormatSpecifiers = this.ValueAxisLabelFormatSpecifiers;
                    });
                    break;

                case AngleAxisTitleAnglePropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.Angle = this.AngleAxisTitleAngle;
                    });
                    break;
                case ValueAxisTitleAnglePropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.Angle = this.ValueAxisTitleAngle;
                    });
                    break;
                case AngleAxisTitleAlignmentPropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.HorizontalAlignment = this.AngleAxisTitleAlignment;
                    });
                    break;
                case ValueAxisTitleAlignmentPropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.VerticalAlignment = this.ValueAxisTitleAlignment;
                    });
                    break;
                case AngleAxisTitlePropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.Title = this.AngleAxisTitle;
                    });
                    break;
                // The value axis title update passes false for subCharts, unlike the other value
                // axis cases, which include sub charts.
                case ValueAxisTitlePropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.Title = this.ValueAxisTitle;
                    }, false);
                    break;

                // Major stroke changes pass the property name, so an override of OnAngleAxis can
                // tell which property triggered the call.
                case AngleAxisMajorStrokePropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.MajorStroke = this.AngleAxisMajorStroke;
                    }, propertyName);
                    break;
                case ValueAxisMajorStrokePropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.MajorStroke = this.ValueAxisMajorStroke;
                    });
                    break;
                case AngleAxisMajorStrokeThicknessPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.MajorStrokeThickness = this.AngleAxisMajorStrokeThickness;
                    }, propertyName);
                    break;
                case ValueAxisMajorStrokeThicknessPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.MajorStrokeThickness = this.ValueAxisMajorStrokeThickness;
                    });
                    break;
                case AngleAxisMinorStrokePropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.MinorStroke = this.AngleAxisMinorStroke;
                    });
                    break;
                case ValueAxisMinorStrokePropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.MinorStroke = this.ValueAxisMinorStroke;
                    });
                    break;
                case AngleAxisMinorStrokeThicknessPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.MinorStrokeThickness = this.AngleAxisMinorStrokeThickness;
                    });
                    break;
                case ValueAxisMinorStrokeThicknessPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.MinorStrokeThickness = this.ValueAxisMinorStrokeThickness;
                    });
                    break;


                case AngleAxisTickLengthPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.TickLength = this.AngleAxisTickLength;
                    });
                    break;
                case ValueAxisTickLengthPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.TickLength = this.ValueAxisTickLength;
                    });
                    break;
                case AngleAxisTickStrokePropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.TickStroke = this.AngleAxisTickStroke;
                    });
                    break;
                case ValueAxisTickStrokePropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.TickStroke = this.ValueAxisTickStroke;
                    });
                    break;
                case AngleAxisTickStrokeThicknessPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.TickStrokeThickness = this.AngleAxisTickStrokeThickness;
                    });
                    break;
                case ValueAxisTickStrokeThicknessPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.TickStrokeThickness = this.ValueAxisTickStrokeThickness;
                    });
                    break;

                case AngleAxisStrokePropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.Stroke = this.AngleAxisStroke;
                    });
                    break;
                case ValueAxisStrokePropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.Stroke = this.ValueAxisStroke;
                    });
                    break;
                case AngleAxisStrokeThicknessPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.StrokeThickness = this.AngleAxisStrokeThickness;
                    });
                    break;
                case ValueAxisStrokeThicknessPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.StrokeThickness = this.ValueAxisStrokeThickness;
                    });
                    break;



                // Extent changes are written unconditionally here, unlike the compare-then-set
                // step done during initialization.
                case AngleAxisExtentPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.Extent = this.AngleAxisExtent;
                    });
                    break;
                case ValueAxisExtentPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.Extent = this.ValueAxisExtent;
                    });
                    break;

                case AngleAxisStripPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.Strip = this.AngleAxisStrip;
                    });
                    break;
                case ValueAxisStripPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.Strip = this.ValueAxisStrip;
                    });
                    break;

                // Inversion is pushed to the axis, and that axis state is what the scaling methods
                // above read.
                case AngleAxisInvertedPropertyName:
                    this.OnAngleAxis((axis) =>
                    {
                        axis.IsInverted = this.AngleAxisInverted;
                    });
                    break;
                case ValueAxisInvertedPropertyName:
                    this.OnValueAxis((axis) =>
                    {
                        axis.IsInverted = this.ValueAxisInverted;
                    });
                    break;
                // A location change also rewrites the label alignment, so it is routed to a
                // dedicated handler instead of a simple assignment.
                case ValueAxisLabelLocationPropertyName:
                    this.OnValueAxisLabelLocationChanged();
                    break;
                case AngleAxisLabelLocationPropertyName:
                    this.OnAngleAxisLabelLocationChanged();
                    break;
            }
        }

        #endregion // OnPropertyUpdated

        #region ValueAxisLabelLocation
        internal void OnValueAxisLabelLocationChanged()
        {
            // Auto is resolved here, so the alignment choice below is based on the concrete
            // location.
            var labelLocation = this.Resolve(this.ValueAxisLabelLocation);

            // For OutsideLeft and InsideRight, labels are right-aligned. All other locations,
            // including the resolved Auto of a Financial chart, get left alignment.
            if (labelLocation == AxisLabelsLocation.OutsideLeft ||
                labelLocation == AxisLabelsLocation.InsideRight)
            { 
                // Assigning the property, rather than the field, raises its own update, and that
                // update also pushes the alignment to the label settings.
                this.ValueAxisLabelHorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                this.ValueAxisLabelHorizontalAlignment = HorizontalAlignment.Left;
            }

            // The location is written after the alignment, so both are in place by the time this
            // handler returns.
            this.OnValueAxisLabel((settings) =>
            {
                settings.Location = labelLocation;
            });
        } 
		#endregion // ValueAxisLabelLocation

		#region AngleAxisLabelLocation
        internal void OnAngleAxisLabelLocationChanged()
        {
            var labelLocation = this.Resolve(this.AngleAxisLabelLocation);

			// Labels below the axis line are aligned to the top and labels above it to the bottom.
			if (labelLocation == AxisLabelsLocation.OutsideBottom ||
                labelLocation == AxisLabelsLocation.InsideBottom)
            {
				// This goes through the property setter, so the vertical alignment update also
				// reaches the angle axis label settings.
				this.AngleAxisLabelVerticalAlignment = VerticalAlignment.Top;
            }
            else
            {
				this.AngleAxisLabelVerticalAlignment = VerticalAlignment.Bottom;
            }

            this.OnAngleAxisLabel((settings) =>
            {
                settings.Location = labelLocation;
            });
        } 
		#endregion // AngleAxisLabelLocation
		#region Resolve


		/// <summary>
		/// Explicit locations map one to one. Only Auto, or any unlisted value, reaches the
		/// DomainType fallback.
		/// </summary>
		internal AxisLabelsLocation Resolve(ValueAxisLabelLocation location)
		{
			if (location == ValueAxisLabelLocation.OutsideLeft)
			{
				return AxisLabelsLocation.OutsideLeft;
			}
			else if (location == ValueAxisLabelLocation.OutsideRight)
			{
				return AxisLabelsLocation.OutsideRight;
			}
			else if (location == ValueAxisLabelLocation.InsideRight)
			{
				return AxisLabelsLocation.InsideRight;
			}
			else if (location == ValueAxisLabelLocation.InsideLeft)
			{
				return AxisLabelsLocation.InsideLeft;
			}
			else if (this.DomainType == DomainType.Financial)
			{
				return AxisLabelsLocation.OutsideRight;
			}

			return AxisLabelsLocation.OutsideLeft;
		}

		/// <summary>
		/// Explicit locations map one to one. Auto, or any unlisted value, falls back to
		/// OutsideBottom.
		/// </summary>
		internal AxisLabelsLocation Resolve(AngleAxisLabelLocation location)
		{
			if (location == AngleAxisLabelLocation.OutsideBottom)
			{
				return AxisLabelsLocation.OutsideBottom;
			}
			else if (location == AngleAxisLabelLocation.OutsideTop)
			{
				return AxisLabelsLocation.OutsideTop;
			}
			else if (location == AngleAxisLabelLocation.InsideBottom)
			{
				return AxisLabelsLocation.InsideBottom;
			}
			else if (location == AngleAxisLabelLocation.InsideTop)
			{
				return AxisLabelsLocation.InsideTop;
			}
			return AxisLabelsLocation.OutsideBottom;
		} 

		#endregion // Resolve

		#region PropertyUpdatedOverride

		/// <summary>
		/// Handled a change to the Dependency property indicated by the propertyName parameter.
		/// </summary>
		protected override void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
			// This override only delegates. Platform-specific handling lives in
			// PropertyUpdatedOverridePlatform.
			base.PropertyUpdatedOverride(propertyName, oldValue, newValue);
		}
		#endregion // PropertyUpdatedOverride

		#region PropertyUpdatedOverridePlatform
		/// <summary>
		/// Called when a property is updated on a platform-specific chart.
		/// </summary>
		/// <param name="propertyName">The name of the updated property</param>
        /// <param name="oldValue">The old property value.</param>
        /// <param name="newValue">The new property value.</param>
		protected override void PropertyUpdatedOverridePlatform(string propertyName,
																object oldValue,
																object newValue)
		{
			 // The base runs first, and then label and title styling properties are forwarded to
			 // the axes.
			 base.PropertyUpdatedOverridePlatform(propertyName,
																oldValue,
																newValue);

            switch (propertyName)
            {
                case AngleAxisLabelFontFamilyPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.FontFamily = this.AngleAxisLabelFontFamily;
                    });
                    break;
                case ValueAxisLabelFontFamilyPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.FontFamily = this.ValueAxisLabelFontFamily;
                    });
                    break;
                case AngleAxisLabelFontStretchPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.FontStretch = this.AngleAxisLabelFontStretch;
                    });
                    break;
                case ValueAxisLabelFontStretchPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.FontStretch = this.ValueAxisLabelFontStretch;
                    });
                    break;
                case AngleAxisLabelFontStylePropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.FontStyle = this.AngleAxisLabelFontStyle;
                    });
                    break;
                case ValueAxisLabelFontStylePropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.FontStyle = this.ValueAxisLabelFontStyle;
                    });
                    break;
                case AngleAxisLabelFontWeightPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.FontWeight = this.AngleAxisLabelFontWeight;
                    });
                    break;
                case ValueAxisLabelFontWeightPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.FontWeight = this.ValueAxisLabelFontWeight;
                    });
                    break;
                // When the data source or the mock-data display changes, both label foregrounds
                // are resolved again because the resolved brush can depend on those states.
                case ActualItemsSourcePropertyName:
                case ShouldDisplayMockDataPropertyName:
                case ShouldUseSkeletonStyleForMockDataPropertyName:
				    // The resulting update for ActualAngleAxisLabelForeground is what carries the
				    // brush into the label settings, through the case further down.
				    this.ActualAngleAxisLabelForeground = this.ResolvePossiblyTransparentBrush(this.AngleAxisLabelForeground);
					this.ActualValueAxisLabelForeground = this.ResolvePossiblyTransparentBrush(this.ValueAxisLabelForeground);
					break;
                // The user brush is never sent to the axis directly. It is resolved first and
                // stored in the Actual property.
                case AngleAxisLabelForegroundPropertyName:
					this.ActualAngleAxisLabelForeground = this.ResolvePossiblyTransparentBrush(this.AngleAxisLabelForeground);
					break;
				case ValueAxisLabelForegroundPropertyName:
					this.ActualValueAxisLabelForeground = this.ResolvePossiblyTransparentBrush(this.ValueAxisLabelForeground);
					break;
				// Only the resolved brush is applied to the angle axis labels.
				case ActualAngleAxisLabelForegroundPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.Foreground = this.ActualAngleAxisLabelForeground;
                    });
                    break;
                // Only the resolved brush is applied to the value axis labels.
                case ActualValueAxisLabelForegroundPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.Foreground = this.ActualValueAxisLabelForeground;
                    });
                    break;
                case AngleAxisLabelMarginPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.Margin = this.AngleAxisLabelMargin;
                    });
                    break;
                case ValueAxisLabelMarginPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.Margin = this.ValueAxisLabelMargin;
                    });
                    break;
                case AngleAxisLabelOpacityPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.Opacity = this.AngleAxisLabelOpacity;
                    });
                    break;
                case ValueAxisLabelOpacityPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.Opacity = this.ValueAxisLabelOpacity;
                    });
                    break;
                case AngleAxisLabelPaddingPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.Padding = this.AngleAxisLabelPadding;
                    });
                    break;
                case ValueAxisLabelPaddingPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.Padding = this.ValueAxisLabelPadding;
                    });
                    break;
                case AngleAxisLabelTextDecorationsPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.TextDecorations = this.AngleAxisLabelTextDecorations;
                    });
                    break;
                case ValueAxisLabelTextDecorationsPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.TextDecorations = this.ValueAxisLabelTextDecorations;
                    });
                    break;
                case AngleAxisLabelTextWrappingPropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.TextWrapping = this.AngleAxisLabelTextWrapping;
                    });
                    break;
                case ValueAxisLabelTextWrappingPropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.TextWrapping = this.ValueAxisLabelTextWrapping;
                    });
                    break;
                case AngleAxisLabelFontSizePropertyName:
                    this.OnAngleAxisLabel((settings) =>
                    {
                        settings.FontSize = this.AngleAxisLabelFontSize;
                    });
                    break;
                case ValueAxisLabelFontSizePropertyName:
                    this.OnValueAxisLabel((settings) =>
                    {
                        settings.FontSize = this.ValueAxisLabelFontSize;
                    });
                    break;
                case AngleAxisTitleFontFamilyPropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.FontFamily = this.AngleAxisTitleFontFamily;
                    });
                    break;
                case ValueAxisTitleFontFamilyPropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.FontFamily = this.ValueAxisTitleFontFamily;
                    });
                    break;
                case AngleAxisTitleFontStretchPropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.FontStretch = this.AngleAxisTitleFontStretch;
                    });
                    break;
                case ValueAxisTitleFontStretchPropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.FontStretch = this.ValueAxisTitleFontStretch;
                    });
                    break;
                case AngleAxisTitleFontStylePropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.FontStyle = this.AngleAxisTitleFontStyle;
                    });
                    break;
                case ValueAxisTitleFontStylePropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.FontStyle = this.ValueAxisTitleFontStyle;
                    });
                    break;
                case AngleAxisTitleFontWeightPropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.FontWeight = this.AngleAxisTitleFontWeight;
                    });
                    break;
                case ValueAxisTitleFontWeightPropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.FontWeight = this.ValueAxisTitleFontWeight;
                    });
                    break;
                case AngleAxisTitleForegroundPropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.Foreground = this.AngleAxisTitleForeground;
                    });
                    break;
                case ValueAxisTitleForegroundPropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.Foreground = this.ValueAxisTitleForeground;
                    });
                    break;
                case AngleAxisTitleMarginPropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.Margin = this.AngleAxisTitleMargin;
                    });
                    break;
                case ValueAxisTitleMarginPropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.Margin = this.ValueAxisTitleMargin;
                    });
                    break;
                case AngleAxisTitleOpacityPropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.Opacity = this.AngleAxisTitleOpacity;
                    });
                    break;
                case ValueAxisTitleOpacityPropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.Opacity = this.ValueAxisTitleOpacity;
                    });
                    break;
                case AngleAxisTitleFontSizePropertyName:
                    this.OnAngleAxisTitle((settings) =>
                    {
                        settings.FontSize = this.AngleAxisTitleFontSize;
                    });
                    break;
                case ValueAxisTitleFontSizePropertyName:
                    this.OnValueAxisTitle((settings) =>
                    {
                        settings.FontSize = this.ValueAxisTitleFontSize;
                    });
                    break;
            }
        } 
		#endregion // PropertyUpdatedOverridePlatform

		#region AngleAxisLabelFontFamily
        /// <summary>
        /// Gets/sets the FontFamily of the label for the angle axis.
        /// </summary>
        /// <value>The FontFamily of the label for the angle axis.</value>
        public FontFamily AngleAxisLabelFontFamily
        {
            get
            {
                return this._AngleAxisLabelFontFamily;
            }
            set
            {
                FontFamily oldValue = this.AngleAxisLabelFontFamily;

 				// Setting the same value raises no update, so nothing is pushed to the axes.
 				if (value != oldValue)
                {
                    this._AngleAxisLabelFontFamily = value;
                    this.OnPropertyUpdated(AngleAxisLabelFontFamilyPropertyName, oldValue, this.AngleAxisLabelFontFamily);
                }

            }
        }

        /// <summary>
        /// Gets/sets the FontFamily of the label for the value axis.
        /// </summary>
        /// <value>The FontFamily of the label for the value axis.</value>
        public FontFamily ValueAxisLabelFontFamily
        {
            get
            {
                return this._ValueAxisLabelFontFamily;
            }
            set
            {
                FontFamily oldValue = this.ValueAxisLabelFontFamily;
                if (value != oldValue)
                {
                    this._ValueAxisLabelFontFamily = value;
                    this.OnPropertyUpdated(ValueAxisLabelFontFamilyPropertyName, oldValue, this.ValueAxisLabelFontFamily);
                }
            }
        }
        #endregion // AngleAxisLabelFontFamily

        #region AngleAxisLabelFontStretch
        /// <summary>
        /// Gets/sets the FontStretch of the label for the angle axis.
        /// </summary>
        /// <value>The FontStretch of the label for the angle axis.</value>
        public FontStretch AngleAxisLabelFontStretch
        {
            get
            {
                return this._AngleAxisLabelFontStretch;
            }
            set
            {
                FontStretch oldValue = this.AngleAxisLabelFontStretch;

 				if (value != oldValue)
                {
                    this._AngleAxisLabelFontStretch = value;
                    this.OnPropertyUpdated(AngleAxisLabelFontStretchPropertyName, oldValue, this.AngleAxisLabelFontStretch);
                }

            }
        }

        /// <summary>
        /// Gets/sets the FontStretch of the label for the value axis.
        /// </summary>
        /// <value>The FontStretch of the label for the value axis.</value>
        public FontStretch ValueAxisLabelFontStretch
        {
            get
            {
                return this._ValueAxisLabelFontStretch;
            }
            set
            {
                FontStretch oldValue = this.ValueAxisLabelFontStretch;

 				if (value != oldValue)
                {
                    this._ValueAxisLabelFontStretch = value;
                    this.OnPropertyUpdated(ValueAxisLabelFontStretchPropertyName, oldValue, this.ValueAxisLabelFontStretch);
                }

            }
        }

		#endregion // AngleAxisLabelFontStretch

		#region AngleAxisLabelFontStyle
        /// <summary>
        /// Gets/sets the FontStyle of the label for the angle axis.
        /// </summary>
        /// <value>The FontStyle of the label for the angle axis.</value>
        public FontStyle AngleAxisLabelFontStyle
        {
            get
            {
                return this._AngleAxisLabelFontStyle;
            }
            set
            {
                FontStyle oldValue = this.AngleAxisLabelFontStyle;

 				if (value != oldValue)
                {
                    this._AngleAxisLabelFontStyle = value;
                    this.OnPropertyUpdated(AngleAxisLabelFontStylePropertyName, oldValue, this.AngleAxisLabelFontStyle);
                }

            }
        }

        /// <summary>
        /// Gets/sets the FontStyle of the label for the value axis.
        /// </summary>
        /// <value>The FontStyle of the label for the value axis.</value>
        public FontStyle ValueAxisLabelFontStyle
        {
            get
            {
                return this._ValueAxisLabelFontStyle;
            }
            set
            {
                FontStyle oldValue = this.ValueAxisLabelFontStyle;

 				if (value != oldValue)
                {
                    this._ValueAxisLabelFontStyle = value;
                    this.OnPropertyUpdated(ValueAxisLabelFontStylePropertyName, oldValue, this.ValueAxisLabelFontStyle);
                }

            }
        }

		#endregion // AngleAxisLabelFontStyle

		#region AngleAxisLabelFontWeight
        /// <summary>
        /// Gets/sets the FontWeight of the label for the angle axis.
        /// </summary>
        /// <value>The FontWeight of the label for the angle axis.</value>
        public FontWeight AngleAxisLabelFontWeight
        {
            get
            {
                return this._AngleAxisLabelFontWeight;
            }
            set
            {
                FontWeight oldValue = this.AngleAxisLabelFontWeight;

 				if (value != oldValue)
                {
                    this._AngleAxisLabelFontWeight = value;
                    this.OnPropertyUpdated(AngleAxisLabelFontWeightPropertyName, oldValue, this.AngleAxisLabelFontWeight);
                }


            }
        }

        /// <summary>
        /// Gets/sets the FontWeight of the label for the value axis.
        /// </summary>
        /// <value>The FontWeight of the label for the value axis.</value>
        public FontWeight ValueAxisLabelFontWeight
        {
            get
            {
                return this._ValueAxisLabelFontWeight;
            }
            set
            {
                FontWeight oldValue = this.ValueAxisLabelFontWeight;

 				if (value != oldValue)
                {
                    this._ValueAxisLabelFontWeight = value;
                    this.OnPropertyUpdated(ValueAxisLabelFontWeightPropertyName, oldValue, this.ValueAxisLabelFontWeight);
                }

            }
        }
		#endregion // AngleAxisLabelFontWeight
		#region AngleAxisLabelForeground
		/// <summary>
		/// Gets/sets the foreground of the label for the angle axis.
		/// </summary>
		/// <value>The foreground of the label for the angle axis.</value>
		public Brush AngleAxisLabelForeground
		{
			get
			{
				return this._AngleAxisLabelForeground;
			}
			set
			{
				Brush oldValue = this.AngleAxisLabelForeground;
				// Brushes are compared by reference, so assigning a new brush with the same colour
				// still raises an update.
				if (value != oldValue)
				{
					this._AngleAxisLabelForeground = value;

					this.OnPropertyUpdated(AngleAxisLabelForegroundPropertyName, oldValue, this.AngleAxisLabelForeground);
				}


			}
		}
		#endregion // AngleAxisLabelForeground

		#region ValueAxisLabelForeground
		/// <summary>
		/// Gets/sets the foreground of the label for the value axis.
		/// </summary>
		/// <value>The foreground of the label for the value axis.</value>
		public Brush ValueAxisLabelForeground
		{
			get
			{
				return this._ValueAxisLabelForeground;
			}
			set
			{
				Brush oldValue = this.ValueAxisLabelForeground;
				if (value != oldValue)
				{
					this._ValueAxisLabelForeground = value;
					this.OnPropertyUpdated(ValueAxisLabelForegroundPropertyName, oldValue, this.ValueAxisLabelForeground);
				}


			}
		}
		#endregion // ValueAxisLabelForeground

		#region ActualAngleAxisLabelForeground
		/// <summary>
		/// Gets/sets the foreground of the label for the angle axis.
		/// </summary>
		/// <value>The foreground of the label for the angle axis.</value>
		public Brush ActualAngleAxisLabelForeground
		{
			get
			{
				return this._ActualAngleAxisLabelForeground;
			}
			// This setter is internal because the value is derived from AngleAxisLabelForeground
			// and is not meant to be set by users.
			internal set
			{
				// The field is read directly, and an unchanged resolved brush raises no update.
				Brush oldValue = this._ActualAngleAxisLabelForeground;
				if (value != oldValue)
				{
					this._ActualAngleAxisLabelForeground = value;

					this.OnPropertyUpdated(ActualAngleAxisLabelForegroundPropertyName, oldValue, this.ActualAngleAxisLabelForeground);
				}


			}
		}
		#endregion // ActualAngleAxisLabelForeground
		#region ActualValueAxisLabelForeground
		/// <summary>
		/// Gets/sets the foreground of the label for the value axis.
		/// </summary>
		/// <value>The foreground of the label for the value axis.</value>
		public Brush ActualValueAxisLabelForeground
		{
			get
			{
				return this._ActualValueAxisLabelForeground;
			}
			// This setter is internal because the value is derived from ValueAxisLabelForeground.
			internal set
			{
				Brush oldValue = this._ActualValueAxisLabelForeground;
				if (value != oldValue)
				{
					this._ActualValueAxisLabelForeground = value;

					this.OnPropertyUpdated(ActualValueAxisLabelForegroundPropertyName, oldValue, this.ActualValueAxisLabelForeground);
				}


			}
		}
		#endregion // ActualValueAxisLabelForeground

		#region AngleAxisLabelMargin
                       /// <summary>
        /// Gets/sets the Margin of the label for the angle axis.
        /// </summary>
        /// <value>The Margin of the label for the angle axis.</value>
        public PlatformMargin AngleAxisLabelMargin
        {
            get
            {
                return this._AngleAxisLabelMargin;
            }
            set
            {
                PlatformMargin oldValue = this.AngleAxisLabelMargin;
                // Thickness is compared by value, so assigning an equal margin raises no update.
                if (value != oldValue)
                {
                    this._AngleAxisLabelMargin = value;

                    this.OnPropertyUpdated(AngleAxisLabelMarginPropertyName, oldValue, this.AngleAxisLabelMargin);
                }

            }
        }

        /// <summary>
        /// Gets/sets the Margin of the label for the value axis.
        /// </summary>
        /// <value>The Margin of the label for the value axis.</value>
        public PlatformMargin ValueAxisLabelMargin
        {
            get
            {
                return this._ValueAxisLabelMargin;
            }
            set
            {
                PlatformMargin oldValue = this.ValueAxisLabelMargin;
                if (value != oldValue)
                {
                    this._ValueAxisLabelMargin = value;
                    this.OnPropertyUpdated(ValueAxisLabelMarginPropertyName, oldValue, this.ValueAxisLabelMargin);
                }

            }
        }
                #endregion // AngleAxisLabelMargin

		#region AngleAxisLabelOpacity
        /// <summary>
        /// Gets/sets the Opacity of the label for the angle axis.
        /// </summary>
        /// <value>The Opacity of the label for the angle axis.</value>
        public double AngleAxisLabelOpacity
        {
            get
            {
                return this._AngleAxisLabelOpacity;
            }
            set
            {
                double oldValue = this.AngleAxisLabelOpacity;
                // An exact double comparison is used, so only a bit-identical value is treated as
                // unchanged.
                if (value != oldValue)
                {
                    this._AngleAxisLabelOpacity = value;

                    this.OnPropertyUpdated(AngleAxisLabelOpacityPropertyName, oldValue, this.AngleAxisLabelOpacity);
                }

            }
        }

        /// <summary>
        /// Gets/sets the Opacity of the label for the value axis.
        /// </summary>
        /// <value>The Opacity of the label for the value axis.</value>
        public double ValueAxisLabelOpacity
        {
            get
            {
                return this._ValueAxisLabelOpacity;
            }
            set
            {
                double oldValue = this.ValueAxisLabelOpacity;
                if (value != oldValue)
                {
                    this._ValueAxisLabelOpacity = value;

                    this.OnPropertyUpdated(ValueAxisLabelOpacityPropertyName, oldValue, this.ValueAxisLabelOpacity);

                }


            }
        }
		#endregion // AngleAxisLabelOpacity

		#region AngleAxisLabelPadding
        /// <summary>
        /// Gets/sets the Padding of the label for the angle axis.
        /// </summary>
        /// <value>The Padding of the label for the angle axis.</value>
        public PlatformMargin AngleAxisLabelPadding
        {
            get
            {
                return this._AngleAxisLabelPadding;
            }
            set
            {
                PlatformMargin oldValue = this.AngleAxisLabelPadding;

 				if (value != oldValue)
                {
                    this._AngleAxisLabelPadding = value;
                    this.OnPropertyUpdated(AngleAxisLabelPaddingPropertyName, oldValue, this.AngleAxisLabelPadding);
                }


            }
        }

        /// <summary>
        /// Gets/sets the Padding of the label for the value axis.
        /// </summary>
        /// <value>The Padding of the label for the value axis.</value>
        public PlatformMargin ValueAxisLabelPadding
        {
            get
            {
                return this._ValueAxisLabelPadding;
            }
            set
            {
                PlatformMargin oldValue = this.ValueAxisLabelPadding;

 				if (value != oldValue)
                {
                    this._ValueAxisLabelPadding = value;
                    this.OnPropertyUpdated(ValueAxisLabelPaddingPropertyName, oldValue, this.ValueAxisLabelPadding);
                }


            }
        }
		#endregion // AngleAxisLabelPadding

		#region AngleAxisLabelTextDecorations
        /// <summary>
        /// Gets/sets the TextDecorations of the label for the angle axis.
        /// </summary>
        /// <value>The TextDecorations of the label for the angle axis.</value>
        public TextDecorationCollection AngleAxisLabelTextDecorations
        {
            get
            {
                return this._AngleAxisLabelTextDecorations;
            }
            set
            {
                TextDecorationCollection oldValue = this.AngleAxisLabelTextDecorations;

 				if (value != oldValue)
                {
                    this._AngleAxisLabelTextDecorations = value;

                    this.OnPropertyUpdated(AngleAxisLabelTextDecorationsPropertyName, oldValue, this.AngleAxisLabelTextDecorations);

                }

            }
        }

        /// <summary>
        /// Gets/sets the TextDecorations of the label for the value axis.
        /// </summary>
        /// <value>The TextDecorations of the label for the value axis.</value>
        public TextDecorationCollection ValueAxisLabelTextDecorations
        {
            get
            {
                return this._ValueAxisLabelTextDecorations;
            }
            set
            {
                TextDecorationCollection oldValue = this.ValueAxisLabelTextDecorations;

 				if (value != oldValue)
                {
                    this._ValueAxisLabelTextDecorations = value;

                    this.OnPropertyUpdated(ValueAxisLabelTextDecorationsPropertyName, oldValue, this.ValueAxisLabelTextDecorations);

                }

            }
        }
		#endregion // AngleAxisLabelTextDecorations

		#region AngleAxisLabelTextWrapping
        /// <summary>
        /// Gets/sets the TextWrapping of the label for the angle axis.
        /// </summary>
        /// <value>The TextWrapping of the label for the angle axis.</value>
        public TextWrapping AngleAxisLabelTextWrapping
        {
            get
            {
                return this._AngleAxisLabelTextWrapping;
            }
            set
            {
                TextWrapping oldValue = this.AngleAxisLabelTextWrapping;	

 				if (value != oldValue)
                {
                    this._AngleAxisLabelTextWrapping = value;

                    this.OnPropertyUpdated(AngleAxisLabelTextWrappingPropertyName, oldValue, this.AngleAxisLabelTextWrapping);
                }

            }
        }

        /// <summary>
        /// Gets/sets the TextWrapping of the label for the value axis.
        /// </summary>
        /// <value>The TextWrapping of the label for the value axis.</value>
        public TextWrapping ValueAxisLabelTextWrapping
        {
            get
            {
                return this._ValueAxisLabelTextWrapping;
            }
            set
            {
                TextWrapping oldValue = this.ValueAxisLabelTextWrapping;	

 				if (value != oldValue)
                {
                    this._ValueAxisLabelTextWrapping = value;

                    this.OnPropertyUpdated(ValueAxisLabelTextWrappingPropertyName, oldValue, this.ValueAxisLabelTextWrapping);
                }

            }
        }
		#endregion // AngleAxisLabelTextWrapping

		#region AngleAxisLabelFontSize
        /// <summary>
        /// Gets/sets the FontSize of the label for the angle axis in device independent pixels.
        /// </summary>
        /// <value>The FontSize of the label for the angle axis in device independent pixels.</value>
        public double AngleAxisLabelFontSize
        {
            get
            {
                return this._AngleAxisLabelFontSize;
            }
            set
            {
                double oldValue = this.AngleAxisLabelFontSize;

 				if (value != oldValue)
                {
                    this._AngleAxisLabelFontSize = value;

                    this.OnPropertyUpdated(AngleAxisLabelFontSizePropertyName, oldValue, this.AngleAxisLabelFontSize);
                }


            }

        }

        /// <summary>
        /// Gets/sets the FontSize of the label for the value axis in device independent pixels.
        /// </summary>
        /// <value>The FontSize of the label for the value axis in device independent pixels.</value>
        public double ValueAxisLabelFontSize
        {
            get
            {
                return this._ValueAxisLabelFontSize;
            }
            set
            {
                double oldValue = this.ValueAxisLabelFontSize;

 				if (value != oldValue)
                {
                    this._ValueAxisLabelFontSize = value;

                    this.OnPropertyUpdated(ValueAxisLabelFontSizePropertyName, oldValue, this.ValueAxisLabelFontSize);
                }


            }

        }
		#endregion // AngleAxisLabelFontSize

		#region AngleAxisTitleFontFamily
        /// <summary>
        /// Gets/sets the FontFamily of the title for the angle axis.
        /// </summary>
        /// <value>The FontFamily of the title for the angle axis.</value>
        public FontFamily AngleAxisTitleFontFamily
        {
            get
            {
                return this._AngleAxisTitleFontFamily;
            }
            set
            {
                FontFamily oldValue = this.AngleAxisTitleFontFamily;
				if (value != oldValue)
                {
                    this._AngleAxisTitleFontFamily = value;

                    this.OnPropertyUpdated(AngleAxisTitleFontFamilyPropertyName, oldValue, this.AngleAxisTitleFontFamily);
                }

            }
        }

        /// <summary>
        /// Gets/sets the FontFamily of the title for the value axis.
        /// </summary>
        /// <value>The FontFamily of the title for the value axis.</value>
        public FontFamily ValueAxisTitleFontFamily
        {
            get
            {
                return this._ValueAxisTitleFontFamily;
            }
            set
            {
                FontFamily oldValue = this.ValueAxisTitleFontFamily;
                if (value != oldValue)
                {
                    this._ValueAxisTitleFontFamily = value;
                    this.OnPropertyUpdated(ValueAxisTitleFontFamilyPropertyName, oldValue, this.ValueAxisTitleFontFamily);
                }

            }
        }
		#endregion // AngleAxisTitleFontFamily

		#region AngleAxisTitleFontStretch
        /// <summary>
        /// Gets/sets the FontStretch of the title for the angle axis.
        /// </summary>
        /// <value>The FontStretch of the title for the angle axis.</value>
        public FontStretch AngleAxisTitleFontStretch
        {
            get
            {
                return this._AngleAxisTitleFontStretch;
            }
            set
            {
                FontStretch oldValue = this.AngleAxisTitleFontStretch;
				if (value != oldValue)
                {
                    this._AngleAxisTitleFontStretch = value;

                    this.OnPropertyUpdated(AngleAxisTitleFontStretchPropertyName, oldValue, this.AngleAxisTitleFontStretch);
                }

            }
        }

        /// <summary>
        /// Gets/sets the FontStretch of the title for the value axis.
        /// </summary>
        /// <value>The FontStretch of the title for the value axis.</value>
        public FontStretch ValueAxisTitleFontStretch
        {
            get
            {
                return this._ValueAxisTitleFontStretch;
            }
            set
            {
                FontStretch oldValue = this.ValueAxisTitleFontStretch;
				if (value != oldValue)
                {
                    this._ValueAxisTitleFontStretch = value;

                    this.OnPropertyUpdated(ValueAxisTitleFontStretchPropertyName, oldValue, this.ValueAxisTitleFontStretch);
                }

            }
        }
		#endregion // AngleAxisTitleFontStretch

		#region AngleAxisTitleFontStyle
        /// <summary>
        /// Gets/sets the FontStyle of the title for the angle axis.
        /// </summary>
        /// <value>The FontStyle of the title for the angle axis.</value>
        public FontStyle AngleAxisTitleFontStyle
        {
            get
            {
                return this._AngleAxisTitleFontStyle;
            }
            set
            {
                FontStyle oldValue = this.AngleAxisTitleFontStyle;
				if (value != oldValue)
                {
                    this._AngleAxisTitleFontStyle = value;
                    this.OnPropertyUpdated(AngleAxisTitleFontStylePropertyName, oldValue, this.AngleAxisTitleFontStyle);
                }

            }
        }

        /// <summary>
        /// Gets/sets the FontStyle of the title for the value axis.
        /// </summary>
        /// <value>The FontStyle of the title for the value axis.</value>
        public FontStyle ValueAxisTitleFontStyle
        {
            get
            {
                return this._ValueAxisTitleFontStyle;
            }
            set
            {
                FontStyle oldValue = this.ValueAxisTitleFontStyle;
				if (value != oldValue)
                {
                    this._ValueAxisTitleFontStyle = value;
                    this.OnPropertyUpdated(ValueAxisTitleFontStylePropertyName, oldValue, this.ValueAxisTitleFontStyle);
                }


            }
        }
		#endregion // AngleAxisTitleFontStyle

		#region AngleAxisTitleFontWeight
        /// <summary>
        /// Gets/sets the FontWeight of the title for the angle axis.
        /// </summary>
        /// <value>The FontWeight of the title for the angle axis.</value>
        public FontWeight AngleAxisTitleFontWeight
        {
            get
            {
                return this._AngleAxisTitleFontWeight;
            }
            set
            {
                FontWeight oldValue = this.AngleAxisTitleFontWeight;
				if (value != oldValue)
                {
                    this._AngleAxisTitleFontWeight = value;

                    this.OnPropertyUpdated(AngleAxisTitleFontWeightPropertyName, oldValue, this.AngleAxisTitleFontWeight);
                }

            }
        }

        /// <summary>
        /// Gets/sets the FontWeight of the title for the value axis.
        /// </summary>
        /// <value>The FontWeight of the title for the value axis.</value>
        public FontWeight ValueAxisTitleFontWeight
        {
            get
            {
                return this._ValueAxisTitleFontWeight;
            }
            set
            {
                FontWeight oldValue = this.ValueAxisTitleFontWeight;

 				if (value != oldValue)
                {
                    this._ValueAxisTitleFontWeight = value;

                    this.OnPropertyUpdated(ValueAxisTitleFontWeightPropertyName, oldValue, this.ValueAxisTitleFontWeight);
                }


            }
        }
		#endregion // AngleAxisTitleFontWeight

		#region AngleAxisTitleForeground
		/// <summary>
		/// Gets/sets the foreground of the title for the angle axis.
		/// </summary>
		/// <value>The foreground of the title for the angle axis.</value>
		public Brush AngleAxisTitleForeground
		{
			get
			{
				return this._AngleAxisTitleForeground;
			}
			set
			{
				Brush oldValue = this.AngleAxisTitleForeground;
				if (value != oldValue)
				{
					this._AngleAxisTitleForeground = value;

					this.OnPropertyUpdated(AngleAxisTitleForegroundPropertyName, oldValue, this.AngleAxisTitleForeground);
				}


			}
		}
		#endregion // AngleAxisTitleForeground

		#region ValueAxisTitleForeground
		/// <summary>
		/// Gets/sets the foreground of the title for the value axis.
		/// </summary>
		/// <value>The foreground of the title for the value axis.</value>
		public Brush ValueAxisTitleForeground
		{
			get
			{
				return this._ValueAxisTitleForeground;
			}
			set
			{
				Brush oldValue = this.ValueAxisTitleForeground;
				if (value != oldValue)
				{
					this._ValueAxisTitleForeground = value;

					this.OnPropertyUpdated(ValueAxisTitleForegroundPropertyName, oldValue, this.ValueAxisTitleForeground);
				}


			}
		}
		#endregion // ValueAxisTitleForeground
		#region AngleAxisTitleMargin
                       /// <summary>
        /// Gets/sets the Margin of the title for the angle axis.
        /// </summary>
        /// <value>The Margin of the title for the angle axis.</value>
        public PlatformMargin AngleAxisTitleMargin
        {
            get
            {
                return this._AngleAxisTitleMargin;
            }
            set
            {
                PlatformMargin oldValue = this.AngleAxisTitleMargin;

 				if (value != oldValue)
                {
                    this._AngleAxisTitleMargin = value;
                    this.OnPropertyUpdated(AngleAxisTitleMarginPropertyName, oldValue, this.AngleAxisTitleMargin);
                }


            }
        }

        /// <summary>
        /// Gets/sets the Margin of the title for the value axis.
        /// </summary>
        /// <value>The Margin of the title for the value axis.</value>
        public PlatformMargin ValueAxisTitleMargin
        {
            get
            {
                return this._ValueAxisTitleMargin;
            }
            set
            {
                PlatformMargin oldValue = this.ValueAxisTitleMargin;

 				if (value != oldValue)
                {
                    this._ValueAxisTitleMargin = value;

                    this.OnPropertyUpdated(ValueAxisTitleMarginPropertyName, oldValue, this.ValueAxisTitleMargin);
                }

            }
        }
                #endregion // AngleAxisTitleMargin

		#region AngleAxisTitleOpacity
        /// <summary>
        /// Gets/sets the Opacity of the title for the angle axis.
        /// </summary>
        /// <value>The Opacity of the title for the angle axis.</value>
        public double AngleAxisTitleOpacity
        {
            get
            {
                return this._AngleAxisTitleOpacity;
            }
            set
            {
                double oldValue = this.AngleAxisTitleOpacity;

 				if (value != oldValue)
                {
                    this._AngleAxisTitleOpacity = value;

                    this.OnPropertyUpdated(AngleAxisTitleOpacityPropertyName, oldValue, this.AngleAxisTitleOpacity);

                }


            }
        }

        /// <summary>
        /// Gets/sets the Opacity of the title for the value axis.
        /// </summary>
        /// <value>The Opacity of the title for the value axis.</value>
        public double ValueAxisTitleOpacity
        {
            get
            {
                return this._ValueAxisTitleOpacity;
            }
            set
            {
                double oldValue = this.ValueAxisTitleOpacity;

 				if (value != oldValue)
                {
                    this._ValueAxisTitleOpacity = value;
                    this.OnPropertyUpdated(ValueAxisTitleOpacityPropertyName, oldValue, this.ValueAxisTitleOpacity);
                }

            }
        }
		#endregion // AngleAxisTitleOpacity

		#region AngleAxisTitleFontSize
        /// <summary>
        /// Gets/sets the FontSize of the title for the angle axis in device independent pixels.
        /// </summary>
        /// <value>The FontSize of the title for the angle axis in device independent pixels.</value>
        public double AngleAxisTitleFontSize
        {
            get
            {
                return this._AngleAxisTitleFontSize;
            }
            set
            {
                double oldValue = this.AngleAxisTitleFontSize;

 				if (value != oldValue)
                {
                    this._AngleAxisTitleFontSize = value;

                    this.OnPropertyUpdated(AngleAxisTitleFontSizePropertyName, oldValue, this.AngleAxisTitleFontSize);
                }


            }
        }

        /// <summary>
        /// Gets/sets the FontSize of the title for the value axis in device independent pixels.
        /// </summary>
        /// <value>The FontSize of the title for the value axis in device independent pixels.</value>
        public double ValueAxisTitleFontSize
        {
            get
            {
                return this._ValueAxisTitleFontSize;
            }
            set
            {
                double oldValue = this.ValueAxisTitleFontSize;

 				if (value != oldValue)
                {
                    this._ValueAxisTitleFontSize = value;

                    this.OnPropertyUpdated(ValueAxisTitleFontSizePropertyName, oldValue, this.ValueAxisTitleFontSize);
                }

            }
        }
		#endregion // AngleAxisTitleFontSize
		#endregion // Methods

		#region Properties
		#region AngleAxisLabel
		/// <summary>
		/// Gets /sets the AngleAxisLabel property for the chart.
		/// </summary>
		public object AngleAxisLabel
		{
			get { return this._AngleAxisLabel; }
			set
			{
                object oldValue = this.AngleAxisLabel;
				// The label is compared by reference. A different object holding equal content
				// still raises an update.
				if (value != oldValue)
				{
					this._AngleAxisLabel = value;

					this.OnPropertyUpdated(AngleAxisLabelPropertyName, oldValue, this.AngleAxisLabel);
				}
			}
		} 
		#endregion // AngleAxisLabel
		#region ValueAxisLabel
		/// <summary>
		/// Gets /sets the ValueAxisLabel property for the chart.
		/// </summary>
		public object ValueAxisLabel
		{
			get { return this._ValueAxisLabel; }
			set
			{
                object oldValue = this.ValueAxisLabel;
				if (value != oldValue)
				{
					this._ValueAxisLabel = value;

					this.OnPropertyUpdated(ValueAxisLabelPropertyName, oldValue, this.ValueAxisLabel);
				}
			}
		} 
		#endregion // ValueAxisLabel
		#region AngleAxisMajorStroke
		/// <summary>
		/// Gets /sets the AngleAxisMajorStroke property for the chart.
		/// </summary>
		public Brush AngleAxisMajorStroke
		{
			get { return this._AngleAxisMajorStroke; }
			set
			{
                Brush oldValue = this.AngleAxisMajorStroke;
				if (value != oldValue)
				{
					this._AngleAxisMajorStroke = value;

					this.OnPropertyUpdated(AngleAxisMajorStrokePropertyName, oldValue, this.AngleAxisMajorStroke);
				}
			}
		} 
		#endregion // AngleAxisMajorStroke
		#region ValueAxisMajorStroke
		/// <summary>
		/// Gets /sets the ValueAxisMajorStroke property for the chart.
		/// </summary>
		public Brush ValueAxisMajorStroke
		{
			get { return this._ValueAxisMajorStroke; }
			set
			{
                Brush oldValue = this.ValueAxisMajorStroke;
				if (value != oldValue)
				{
					this._ValueAxisMajorStroke = value;

					this.OnPropertyUpdated(ValueAxisMajorStrokePropertyName, oldValue, this.ValueAxisMajorStroke);
				}
			}
		} 
		#endregion // ValueAxisMajorStroke
		#region AngleAxisMajorStrokeThickness
		/// <summary>
		/// Gets /sets the AngleAxisMajorStrokeThickness property for the chart.
		/// </summary>
		[TreatAsDPAttribute]
		[WidgetDefaultNumberAttribute(1)]
		public double AngleAxisMajorStrokeThickness
		{
			get { return this._AngleAxisMajorStrokeThickness; }
			set
			{
                double oldValue = this.AngleAxisMajorStrokeThickness;
				if (value != oldValue)
				{
					this._AngleAxisMajorStrokeThickness = value;

					this.OnPropertyUpdated(AngleAxisMajorStrokeThicknessPropertyName, oldValue, this.AngleAxisMajorStrokeThickness);
				}
			}
		}
		#endregion // AngleAxisMajorStrokeThickness
		#region ValueAxisMajorStrokeThickness
		/// <summary>
		/// Gets /sets the ValueAxisMajorStrokeThickness property for the chart.
		/// </summary>
		[TreatAsDPAttribute]
		[WidgetDefaultNumberAttribute(1)]
		public double ValueAxisMajorStrokeThickness
		{
			get { return this._ValueAxisMajorStrokeThickness; }
			set
			{
                double oldValue = this.ValueAxisMajorStrokeThickness;
				if (value != oldValue)
				{
					this._ValueAxisMajorStrokeThickness = value;

					this.OnPropertyUpdated(ValueAxisMajorStrokeThicknessPropertyName, oldValue, this.ValueAxisMajorStrokeThickness);
				}
			}
		}
		#endregion // ValueAxisMajorStrokeThickness
		#region AngleAxisMinorStrokeThickness
		/// <summary>
		/// Gets /sets the AngleAxisMinorStrokeThickness property for the chart.
		/// </summary>
		[TreatAsDPAttribute]
		[WidgetDefaultNumberAttribute(1)]
		public double AngleAxisMinorStrokeThickness
		{
			get { return this._AngleAxisMinorStrokeThickness; }
			set
			{
                double oldValue = this.AngleAxisMinorStrokeThickness;
				if (value != oldValue)
				{
					this._AngleAxisMinorStrokeThickness = value;

					this.OnPropertyUpdated(AngleAxisMinorStrokeThicknessPropertyName, oldValue, this.AngleAxisMinorStrokeThickness);
				}
			}
		}
		#endregion // AngleAxisMinorStrokeThickness
		#region ValueAxisMinorStrokeThickness
		/// <summary>
		/// Gets /sets the ValueAxisMinorStrokeThickness property for the chart.
		/// </summary>
		[TreatAsDPAttribute]
		[WidgetDefaultNumberAttribute(1)]
		public double ValueAxisMinorStrokeThickness
		{
			get { return this._ValueAxisMinorStrokeThickness; }
			set
			{
                double oldValue = this.ValueAxisMinorStrokeThickness;
				if (value != oldValue)
				{
					this._ValueAxisMinorStrokeThickness = value;

					this.OnPropertyUpdated(ValueAxisMinorStrokeThicknessPropertyName, oldValue, this.ValueAxisMinorStrokeThickness);
				}
			}
		}
		#endregion // ValueAxisMinorStrokeThickness
		#region AngleAxisStrip
		/// <summary>
		/// Gets /sets the AngleAxisStrip property for the chart.
		/// </summary>
		public Brush AngleAxisStrip
		{
			get { return this._AngleAxisStrip; }
			set
			{
                Brush oldValue = this.AngleAxisStrip;
				if (value != oldValue)
				{
					this._AngleAxisStrip = value;

					this.OnPropertyUpdated(AngleAxisStripPropertyName, oldValue, this.AngleAxisStrip);
				}
			}
		} 
		#endregion // AngleAxisStrip
		#region ValueAxisStrip
		/// <summary>
		/// Gets /sets the ValueAxisStrip property for the chart.
		/// </summary>
		public Brush ValueAxisStrip
		{
			get { return this._ValueAxisStrip; }
			set
			{
                Brush oldValue = this.ValueAxisStrip;
				if (value != oldValue)
				{
					this._ValueAxisStrip = value;

					this.OnPropertyUpdated(ValueAxisStripPropertyName, oldValue, this.ValueAxisStrip);
				}
			}
		} 
		#endregion // ValueAxisStrip
		#region AngleAxisStroke
		/// <summary>
		/// Gets /sets the AngleAxisStroke property for the chart.
		/// </summary>
		public Brush AngleAxisStroke
		{
			get { return this._AngleAxisStroke; }
			set
			{
                Brush oldValue = this.AngleAxisStroke;
				if (value != oldValue)
				{
					this._AngleAxisStroke = value;

					this.OnPropertyUpdated(AngleAxisStrokePropertyName, oldValue, this.AngleAxisStroke);
				}
			}
		} 
		#endregion // AngleAxisStroke
		#region ValueAxisStroke
		/// <summary>
		/// Gets /sets the ValueAxisStroke property for the chart.
		/// </summary>
		public Brush ValueAxisStroke
		{
			get { return this._ValueAxisStroke; }
			set
			{
                Brush oldValue = this.ValueAxisStroke;
				if (value != oldValue)
				{
					this._ValueAxisStroke = value;

					this.OnPropertyUpdated(ValueAxisStrokePropertyName, oldValue, this.ValueAxisStroke);
				}
			}
		} 
		#endregion // ValueAxisStroke
		#region AngleAxisStrokeThickness
		/// <summary>
		/// Gets /sets the AngleAxisStrokeThickness property for the chart.
		/// </summary>
		[TreatAsDPAttribute]
		[WidgetDefaultNumberAttribute(1)]
		public double AngleAxisStrokeThickness
		{
			get { return this._AngleAxisStrokeThickness; }
			set
			{
                double oldValue = this.AngleAxisStrokeThickness;
				if (value != oldValue)
				{
					this._AngleAxisStrokeThickness = value;

					this.OnPropertyUpdated(AngleAxisStrokeThicknessPropertyName, oldValue, this.AngleAxisStrokeThickness);
				}
			}
		}
		#endregion // AngleAxisStrokeThickness
		#region ValueAxisStrokeThickness
		/// <summary>
		/// Gets /sets the ValueAxisStrokeThickness property for the chart.
		/// </summary>
		[TreatAsDPAttribute]
		[WidgetDefaultNumberAttribute(1)]
		public double ValueAxisStrokeThickness
		{
			get { return this._ValueAxisStrokeThickness; }
			set
			{
                double oldValue = this.ValueAxisStrokeThickness;
				if (value != oldValue)
				{
					this._ValueAxisStrokeThickness = value;

					this.OnPropertyUpdated(ValueAxisStrokeThicknessPropertyName, oldValue, this.ValueAxisStrokeThickness);
				}
			}
		}
		#endregion // ValueAxisStrokeThickness
		#region AngleAxisTickLength
		/// <summary>
		/// Gets /sets the AngleAxisTickLength property for the chart.
		/// </summary>
		[WidgetDefaultNumberAttribute(8)]
		[TreatAsDPAttribute]
		public double AngleAxisTickLength
		{
			// The default comes from DeviceUtils.ToPixelUnits(8), while the value axis tick length
			// defaults to 0.
			get { return this._AngleAxisTickLength; }
			set
			{
                double oldValue = this.AngleAxisTickLength;
				if (value != oldValue)
				{
					this._AngleAxisTickLength = value;

					this.OnPropertyUpdated(AngleAxisTickLengthPropertyName, oldValue, this.AngleAxisTickLength);
				}
			}
		}
		#endregion // AngleAxisTickLength
		#region ValueAxisTickLength
		/// <summary>
		/// Gets /sets the ValueAxisTickLength property for the chart.
		/// </summary>
		[WidgetDefaultNumberAttribute(0)]
		[TreatAsDPAttribute]
		public double ValueAxisTickLength
		{
			get { return this._ValueAxisTickLength; }
			set
			{
                double oldValue = this.ValueAxisTickLength;
				if (value != oldValue)
				{
					this._ValueAxisTickLength = value;

					this.OnPropertyUpdated(ValueAxisTickLengthPropertyName, oldValue, this.ValueAxisTickLength);
				}
			}
		}
		#endregion // ValueAxisTickLength
		#region AngleAxisTickStroke
		/// <summary>
		/// Gets /sets the AngleAxisTickStroke property for the chart.
		/// </summary>
		public Brush AngleAxisTickStroke
		{
			get { return this._AngleAxisTickStroke; }
			set
			{
                Brush oldValue = this.AngleAxisTickStroke;
				if (value != oldValue)
				{
					this._AngleAxisTickStroke = value;

					this.OnPropertyUpdated(AngleAxisTickStrokePropertyName, oldValue, this.AngleAxisTickStroke);
				}
			}
		} 
		#endregion // AngleAxisTickStroke
		#region ValueAxisTickStroke
		/// <summary>
		/// Gets /sets the ValueAxisTickStroke property for the chart.
		/// </summary>
		public Brush ValueAxisTickStroke
		{
			get { return this._ValueAxisTickStroke; }
			set
			{
                Brush oldValue = this.ValueAxisTickStroke;
				if (value != oldValue)
				{
					this._ValueAxisTickStroke = value;

					this.OnPropertyUpdated(ValueAxisTickStrokePropertyName, oldValue, this.ValueAxisTickStroke);
				}
			}
		} 
		#endregion // ValueAxisTickStroke
		#region AngleAxisTickStrokeThickness
		/// <summary>
		/// Gets /sets the AngleAxisTickStrokeThickness property for the chart.
		/// </summary>
		[TreatAsDPAttribute]
		[WidgetDefaultNumberAttribute(1)]
		public double AngleAxisTickStrokeThickness
		{
			get { return this._AngleAxisTickStrokeThickness; }
			set
			{
                double oldValue = this.AngleAxisTickStrokeThickness;
				if (value != oldValue)
				{
					this._AngleAxisTickStrokeThickness = value;

					this.OnPropertyUpdated(AngleAxisTickStrokeThicknessPropertyName, oldValue, this.AngleAxisTickStrokeThickness);
				}
			}
		}
		#endregion // AngleAxisTickStrokeThickness
		#region ValueAxisTickStrokeThickness
		/// <summary>
		/// Gets /sets the ValueAxisTickStrokeThickness property for the chart.
		/// </summary>
		[TreatAsDPAttribute]
		[WidgetDefaultNumberAttribute(1)]
		public double ValueAxisTickStrokeThickness
		{
			get { return this._ValueAxisTickStrokeThickness; }
			set
			{
                double oldValue = this.ValueAxisTickStrokeThickness;
				if (value != oldValue)
				{
					this._ValueAxisTickStrokeThickness = value;

					this.OnPropertyUpdated(ValueAxisTickStrokeThicknessPropertyName, oldValue, this.ValueAxisTickStrokeThickness);
				}
			}
		}
		#endregion // ValueAxisTickStrokeThickness
		#region AngleAxisTitle
		/// <summary>
		/// Gets /sets the AngleAxisTitle property for the chart.
		/// </summary>
		public string AngleAxisTitle
		{
			get { return this._AngleAxisTitle; }
			set
			{
                string oldValue = this.AngleAxisTitle;
				if (value != oldValue)
				{
					this._AngleAxisTitle = value;

					this.OnPropertyUpdated(AngleAxisTitlePropertyName, oldValue, this.AngleAxisTitle);
				}
			}
		} 
		#endregion // AngleAxisTitle
		#region ValueAxisTitle
		/// <summary>
		/// Gets /sets the ValueAxisTitle property for the chart.
		/// </summary>
		public string ValueAxisTitle
		{
			get { return this._ValueAxisTitle; }
			set
			{
                string oldValue = this.ValueAxisTitle;
				if (value != oldValue)
				{
					this._ValueAxisTitle = value;

					this.OnPropertyUpdated(ValueAxisTitlePropertyName, oldValue, this.ValueAxisTitle);
				}
			}
		}
		#endregion // ValueAxisTitle
		#region AngleAxisMinorStroke
		/// <summary>
		/// Gets /sets the AngleAxisMinorStroke property for the chart.
		/// </summary>
		public Brush AngleAxisMinorStroke
		{
			get { return this._AngleAxisMinorStroke; }
			set
			{
                Brush oldValue = this.AngleAxisMinorStroke;
				if (value != oldValue)
				{
					this._AngleAxisMinorStroke = value;

					this.OnPropertyUpdated(AngleAxisMinorStrokePropertyName, oldValue, this.AngleAxisMinorStroke);
				}
			}
		} 
		#endregion // AngleAxisMinorStroke
		#region ValueAxisMinorStroke
		/// <summary>
		/// Gets /sets the ValueAxisMinorStroke property for the chart.
		/// </summary>
		public Brush ValueAxisMinorStroke
		{
			get { return this._ValueAxisMinorStroke; }
			set
			{
                Brush oldValue = this.ValueAxisMinorStroke;
				if (value != oldValue)
				{
					this._ValueAxisMinorStroke = value;

					this.OnPropertyUpdated(ValueAxisMinorStrokePropertyName, oldValue, this.ValueAxisMinorStroke);
				}
			}
		}
		#endregion // ValueAxisMinorStroke
		#region AngleAxisLabelAngle
		/// <summary>
		/// Gets /sets the AngleAxisLabelAngle property for the chart.
		/// </summary>
		public double AngleAxisLabelAngle
		{
			get { return this._AngleAxisLabelAngle; }
			set
			{
                double oldValue = this.AngleAxisLabelAngle;
				if (value != oldValue)
				{
					this._AngleAxisLabelAngle = value;

					this.OnPropertyUpdated(AngleAxisLabelAnglePropertyName, oldValue, this.AngleAxisLabelAngle);
				}
			}
		} 
		#endregion // AngleAxisLabelAngle
		#region ValueAxisLabelAngle
		/// <summary>
		/// Gets /sets the ValueAxisLabelAngle property for the chart.
		/// </summary>
		public double ValueAxisLabelAngle
		{
			get { return this._ValueAxisLabelAngle; }
			set
			{
                double oldValue = this.ValueAxisLabelAngle;
				if (value != oldValue)
				{
					this._ValueAxisLabelAngle = value;

					this.OnPropertyUpdated(ValueAxisLabelAnglePropertyName, oldValue, this.ValueAxisLabelAngle);
				}
			}
		} 
		#endregion // ValueAxisLabelAngle
		#region AngleAxisExtent
		/// <summary>
		/// Gets /sets the AngleAxisExtent property for the chart.
		/// </summary>
		[WidgetDefaultNumberAttribute(50)]
		[TreatAsDPAttribute]
		public double AngleAxisExtent
		{
			get { return this._AngleAxisExtent; }
			set
			{
                double oldValue = this.AngleAxisExtent;
				if (value != oldValue)
				{
					this._AngleAxisExtent = value;

					this.OnPropertyUpdated(AngleAxisExtentPropertyName, oldValue, this.AngleAxisExtent);
				}
			}
		}
		#endregion // AngleAxisExtent
		#region ValueAxisExtent
		/// <summary>
		/// Gets /sets the ValueAxisExtent property for the chart.
		/// </summary>
		[WidgetDefaultNumberAttribute(50)]
		[TreatAsDPAttribute]
		public double ValueAxisExtent
		{
			get { return this._ValueAxisExtent; }
			set
			{
                double oldValue = this.ValueAxisExtent;
				if (value != oldValue)
				{
					this._ValueAxisExtent = value;

					this.OnPropertyUpdated(ValueAxisExtentPropertyName, oldValue, this.ValueAxisExtent);
				}
			}
		}
		#endregion // ValueAxisExtent
		#region AngleAxisTitleAngle
		/// <summary>
		/// Gets /sets the AngleAxisTitleAngle property for the chart.
		/// </summary>
		[WidgetDefaultNumberAttribute(0)]
		public double AngleAxisTitleAngle
		{
			get { return this._AngleAxisTitleAngle; }
			set
			{
                double oldValue = this.AngleAxisTitleAngle;
				if (value != oldValue)
				{
					this._AngleAxisTitleAngle = value;

					this.OnPropertyUpdated(AngleAxisTitleAnglePropertyName, oldValue, this.AngleAxisTitleAngle);
				}
			}
		}
		#endregion // AngleAxisTitleAngle
		#region ValueAxisTitleAngle
		/// <summary>
		/// Gets /sets the ValueAxisTitleAngle property for the chart.
		/// </summary>
		[WidgetDefaultNumberAttribute(-90)]
		public double ValueAxisTitleAngle
		{
			// This defaults to -90 so that the value axis title is drawn rotated, while the angle
			// axis title defaults to 0.
			get { return this._ValueAxisTitleAngle; }
			set
			{
                double oldValue = this.ValueAxisTitleAngle;
				if (value != oldValue)
				{
					this._ValueAxisTitleAngle = value;

					this.OnPropertyUpdated(ValueAxisTitleAnglePropertyName, oldValue, this.ValueAxisTitleAngle);
				}
			}
		}
		#endregion // ValueAxisTitleAngle
		#region AngleAxisInverted
		/// <summary>
		/// Gets /sets the AngleAxisInverted property for the chart.
		/// </summary>
		public bool AngleAxisInverted
		{
			get { return this._AngleAxisInverted; }
			set
			{
                bool oldValue = this.AngleAxisInverted;
				if (value != oldValue)
				{
					this._AngleAxisInverted = value;

					this.OnPropertyUpdated(AngleAxisInvertedPropertyName, oldValue, this.AngleAxisInverted);
				}
			}
		}
		#endregion // AngleAxisInverted
		#region ValueAxisInverted
		/// <summary>
		/// Gets /sets the ValueAxisInverted property for the chart.
		/// </summary>
		public bool ValueAxisInverted
		{
			get { return this._ValueAxisInverted; }
			set
			{
                bool oldValue = this.ValueAxisInverted;
				if (value != oldValue)
				{
					this._ValueAxisInverted = value;
					this.OnPropertyUpdated(ValueAxisInvertedPropertyName, oldValue, this.ValueAxisInverted);
				}
			}
		}
		#endregion // ValueAxisInverted
		#region AngleAxisTitleAlignment
		/// <summary>
		/// Gets /sets the AngleAxisTitleAlignment property for the chart.
		/// </summary>
		[WidgetDefaultStringAttribute("center")]
		public HorizontalAlignment AngleAxisTitleAlignment
		{
			get { return this._AngleAxisTitleAlignment; }
			set
			{
                HorizontalAlignment oldValue = this.AngleAxisTitleAlignment;
				if (value != oldValue)
				{
					this._AngleAxisTitleAlignment = value;

					this.OnPropertyUpdated(AngleAxisTitleAlignmentPropertyName, oldValue, this.AngleAxisTitleAlignment);
				}
			}
		} 
		#endregion // AngleAxisTitleAlignment
		#region ValueAxisTitleAlignment
		/// <summary>
		/// Gets /sets the ValueAxisTitleAlignment property for the chart.
		/// </summary>
		[WidgetDefaultStringAttribute("center")]
		public VerticalAlignment ValueAxisTitleAlignment
		{
			get { return this._ValueAxisTitleAlignment; }
			set
			{
                VerticalAlignment oldValue = this.ValueAxisTitleAlignment;
				if (value != oldValue)
				{
					this._ValueAxisTitleAlignment = value;

					this.OnPropertyUpdated(ValueAxisTitleAlignmentPropertyName, oldValue, this.ValueAxisTitleAlignment);
				}
			}
		}
		#endregion // ValueAxisTitleAlignment
		#region AngleAxisLabelHorizontalAlignment
		/// <summary>
		/// Gets /sets the AngleAxisLabelHorizontalAlignment property for the chart.
		/// </summary>
		[WidgetDefaultStringAttribute("center")]
		public HorizontalAlignment AngleAxisLabelHorizontalAlignment
		{
			get { return this._AngleAxisLabelHorizontalAlignment; }
			set
			{
                 HorizontalAlignment oldValue=this.AngleAxisLabelHorizontalAlignment ;
				if (value != oldValue)
				{
					this._AngleAxisLabelHorizontalAlignment = value;

					this.OnPropertyUpdated(AngleAxisLabelHorizontalAlignmentPropertyName, oldValue, this.AngleAxisLabelHorizontalAlignment);
				}
			}
		} 
		#endregion // AngleAxisLabelHorizontalAlignment
		#region ValueAxisLabelHorizontalAlignment
		/// <summary>
		/// Gets /sets the ValueAxisLabelHorizontalAlignment property for the chart.
		/// </summary>
		[WidgetDefaultStringAttribute("right")]
        public virtual HorizontalAlignment ValueAxisLabelHorizontalAlignment
		{
            // This is virtual, so a subclass can add to the alignment that
            // OnValueAxisLabelLocationChanged sets.
            get { return this._ValueAxisLabelHorizontalAlignment; }
			set
			{
                HorizontalAlignment oldValue = this.ValueAxisLabelHorizontalAlignment;
				if (value != oldValue)
				{
                    this._ValueAxisLabelHorizontalAlignment = value;

					this.OnPropertyUpdated(ValueAxisLabelHorizontalAlignmentPropertyName, oldValue, this.ValueAxisLabelHorizontalAlignment);
				}
			}
		}
		#endregion // ValueAxisLabelHorizontalAlignment
		#region AngleAxisLabelVerticalAlignment
		/// <summary>
		/// Gets /sets the AngleAxisLabelVerticalAlignment property for the chart.
		/// </summary>
		[WidgetDefaultStringAttribute("top")]
		public VerticalAlignment AngleAxisLabelVerticalAlignment
		{
			get { return this._AngleAxisLabelVerticalAlignment; }
			set
			{
                VerticalAlignment oldValue = this.AngleAxisLabelVerticalAlignment;
				if (value != oldValue)
				{
					this._AngleAxisLabelVerticalAlignment = value;

					this.OnPropertyUpdated(AngleAxisLabelVerticalAlignmentPropertyName, oldValue, this.AngleAxisLabelVerticalAlignment);
				}
			}
		} 
		#endregion // AngleAxisLabelVerticalAlignment
		#region ValueAxisLabelVerticalAlignment
		/// <summary>
		/// Gets /sets the ValueAxisLabelVerticalAlignment property for the chart.
		/// </summary>
		[WidgetDefaultStringAttribute("center")]
		public VerticalAlignment ValueAxisLabelVerticalAlignment
		{
			get { return this._ValueAxisLabelVerticalAlignment; }
			set
			{
                VerticalAlignment oldValue = this.ValueAxisLabelVerticalAlignment;
				if (value != oldValue)
				{
					this._ValueAxisLabelVerticalAlignment = value;

					this.OnPropertyUpdated(ValueAxisLabelVerticalAlignmentPropertyName, oldValue, this.ValueAxisLabelVerticalAlignment);
				}
			}
		}
		#endregion // ValueAxisLabelVerticalAlignment
		#region AngleAxisLabelVisibility
		/// <summary>
		/// Gets /sets the AngleAxisLabelVisibility property for the chart.
		/// </summary>
		public Visibility AngleAxisLabelVisibility
		{
			get { return this._AngleAxisLabelVisibility; }
			set
			{
                Visibility oldValue = this.AngleAxisLabelVisibility;
				if (value != oldValue)
				{
					this._AngleAxisLabelVisibility = value;

					this.OnPropertyUpdated(AngleAxisLabelVisibilityPropertyName, oldValue, this.AngleAxisLabelVisibility);
				}
			}
		} 
		#endregion // AngleAxisLabelVisibility
		#region ValueAxisLabelVisibility
		/// <summary>
		/// Gets /sets the ValueAxisLabelVisibility property for the chart.
		/// </summary>
		public Visibility ValueAxisLabelVisibility
		{
			get { return this._ValueAxisLabelVisibility; }
			set
			{
                Visibility oldValue=this.ValueAxisLabelVisibility ;
				if (value != oldValue)
				{
					this._ValueAxisLabelVisibility = value;

					this.OnPropertyUpdated(ValueAxisLabelVisibilityPropertyName, oldValue, this.ValueAxisLabelVisibility);
				}
			}
		}
		#endregion // ValueAxisLabelVisibility
		#region ValueAxisLabelLocation
		/// <summary>
		/// Gets /sets the ValueAxisLabelLocation property for the chart.
		/// </summary>
		[WidgetDefaultStringAttribute("auto")]
		public virtual ValueAxisLabelLocation ValueAxisLabelLocation
		{
            // Both defaults are Auto, and Auto is resolved by the Resolve overloads whenever the
            // value is applied.
            get { return this._ValueAxisLabelLocation; }
			set
			{
                ValueAxisLabelLocation oldValue = this.ValueAxisLabelLocation;
				if (value != oldValue)
				{
                    this._ValueAxisLabelLocation = value;

					this.OnPropertyUpdated(ValueAxisLabelLocationPropertyName, oldValue, this.ValueAxisLabelLocation);
				}
			}
		} 
		#endregion // ValueAxisLabelLocation
		#region AngleAxisLabelLocation
		/// <summary>
		/// Gets /sets the AngleAxisLabelLocation property for the chart.
		/// </summary>
		[WidgetDefaultStringAttribute("auto")]
		public virtual AngleAxisLabelLocation AngleAxisLabelLocation
		{
            get { return this._AngleAxisLabelLocation; }
			set
			{
                AngleAxisLabelLocation oldValue = this.AngleAxisLabelLocation;
				if (value != oldValue)
				{
                    this._AngleAxisLabelLocation = value;

					this.OnPropertyUpdated(AngleAxisLabelLocationPropertyName, oldValue, this.AngleAxisLabelLocation);
				}
			}
		}
		#endregion // AngleAxisLabelLocation
		#region AngleAxisLabelFormat
		/// <summary>
		/// Gets /sets the AngleAxisLabelFormat property for the chart.
		/// </summary>
		public string AngleAxisLabelFormat
		{
			get { return this._AngleAxisLabelFormat; }
			set
			{
                // The field is read directly, so an override of the getter would not affect the
                // change check.
                String oldValue=this._AngleAxisLabelFormat;
				if (value != oldValue)
				{
					this._AngleAxisLabelFormat = value;
					OnPropertyUpdated(AngleAxisLabelFormatPropertyName,
						oldValue,
						this._AngleAxisLabelFormat);
				}
			}
		}
		#endregion // AngleAxisLabelFormat
		#region AngleAxisLabelFormatSpecifiers
		/// <summary>
		/// Gets /sets the AngleAxisLabelFormatSpecifiers property for the chart.
		/// </summary>
		[JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
		[JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
		public object[] AngleAxisLabelFormatSpecifiers
		{
			get { return this._AngleAxisLabelFormatSpecifiers; }
			set
			{
				// Arrays are compared by reference. Changing elements in place raises no update,
				// so a new array must be assigned.
				object[] oldValue = this._AngleAxisLabelFormatSpecifiers;
				if (value != oldValue)
				{
					this._AngleAxisLabelFormatSpecifiers = value;
					OnPropertyUpdated(AngleAxisLabelFormatSpecifiersPropertyName, oldValue, this._AngleAxisLabelFormatSpecifiers);
				}
			}
		}
		#endregion // AngleAxisLabelFormatSpecifiers
		#region ValueAxisLabelFormat
		/// <summary>
		/// Gets /sets the ValueAxisLabelFormat property for the chart.
		/// </summary>
		public string ValueAxisLabelFormat
		{
			get { return this._ValueAxisLabelFormat; }
			set
			{
                String oldValue = this._ValueAxisLabelFormat;
				if (value != oldValue)
				{
					this._ValueAxisLabelFormat = value;
					OnPropertyUpdated(ValueAxisLabelFormatPropertyName,
						oldValue,
						this._ValueAxisLabelFormat);
				}
			}
		}
		#endregion // ValueAxisLabelFormat
		#region ValueAxisLabelFormatSpecifiers
		/// <summary>
		/// Gets /sets the ValueAxisLabelFormatSpecifiers property for the chart.
		/// </summary>
		[JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
		[JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular")]
		public object[] ValueAxisLabelFormatSpecifiers
		{
			get { return this._ValueAxisLabelFormatSpecifiers; }
			set
			{
				object[] oldValue = this._ValueAxisLabelFormatSpecifiers;
				if (value != oldValue)
				{
					this._ValueAxisLabelFormatSpecifiers = value;
					OnPropertyUpdated(ValueAxisLabelFormatSpecifiersPropertyName, oldValue, this._ValueAxisLabelFormatSpecifiers);
				}
			}
		}
		#endregion // ValueAxisLabelFormatSpecifiers

		#endregion // Properties

		#region Protected
		#region Methods

		#region InitializeAngleAxisOverridePlatform
		/// <summary>
		/// Initializes the platform-specific angle axis properties.
		/// </summary>
		protected virtual void InitializeAngleAxisOverridePlatform(Axis AngleAxis)
		{
			// Every lambda goes through ApplyLabelSetting, so the settings are created or unfrozen
			// before each write.
			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.FontFamily = this.AngleAxisLabelFontFamily;
			});

			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.FontStretch = this.AngleAxisLabelFontStretch;
			});

			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.FontStyle = this.AngleAxisLabelFontStyle;
			});

			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.FontWeight = this.AngleAxisLabelFontWeight;
			});

			// The brush assigned here is AngleAxisLabelForeground as set, and later changes flow
			// through the resolved Actual brush instead.
			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.Foreground = this.AngleAxisLabelForeground;
			});

			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.Margin = this.AngleAxisLabelMargin;
			});

			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.Opacity = this.AngleAxisLabelOpacity;
			});

			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.Padding = this.AngleAxisLabelPadding;
			});

			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.TextDecorations = this.AngleAxisLabelTextDecorations;
			});

			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.TextWrapping = this.AngleAxisLabelTextWrapping;
			});

			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.FontSize = this.AngleAxisLabelFontSize;
			});

            this.ApplyLabelSetting(AngleAxis, (settings) =>
            {
                settings.Angle = this.AngleAxisLabelAngle;
            });

			this.ApplyTitleSetting(AngleAxis, (settings) =>
			{
				// A null title font family is skipped, so the axis keeps its default family
				// instead of being cleared.
				if (this.AngleAxisTitleFontFamily != null)
				{
					settings.FontFamily = this.AngleAxisTitleFontFamily;
				}
			});

			this.ApplyTitleSetting(AngleAxis, (settings) =>
			{
				settings.FontStretch = this.AngleAxisTitleFontStretch;
			});

			this.ApplyTitleSetting(AngleAxis, (settings) =>
			{
				settings.FontStyle = this.AngleAxisTitleFontStyle;
			});

			this.ApplyTitleSetting(AngleAxis, (settings) =>
			{
				settings.FontWeight = this.AngleAxisTitleFontWeight;
			});

			this.ApplyTitleSetting(AngleAxis, (settings) =>
			{
				settings.Foreground = this.AngleAxisTitleForeground;
			});

			this.ApplyTitleSetting(AngleAxis, (settings) =>
			{
				settings.Margin = this.AngleAxisTitleMargin;
			});

			this.ApplyTitleSetting(AngleAxis, (settings) =>
			{
				settings.Opacity = this.AngleAxisTitleOpacity;
			});

			this.ApplyTitleSetting(AngleAxis, (settings) =>
			{
				if (this.AngleAxisTitleFontSize > 0)
				{
					settings.FontSize = this.AngleAxisTitleFontSize;
				}
			});

			this.ApplyTitleSetting(AngleAxis, (settings) =>
			{
				settings.Angle = this.AngleAxisTitleAngle;
			});
			// The location is applied again at the end, with the same value InitializeAngleAxis
			// already set.
			this.ApplyLabelSetting(AngleAxis, (settings) =>
			{
				settings.Location = this.Resolve(this.AngleAxisLabelLocation);
			});
		}
		#endregion // InitializeAngleAxisOverridePlatform
		#region InitializeValueAxisOverridePlatform

		/// <summary>
		/// Initializes the platform-specific value axis properties.
		/// </summary>
		protected virtual void InitializeValueAxisOverridePlatform(Axis ValueAxis)
		{
			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.FontFamily = this.ValueAxisLabelFontFamily;
			});

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.FontStretch = this.ValueAxisLabelFontStretch;
			});

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.FontStyle = this.ValueAxisLabelFontStyle;
			});

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.FontWeight = this.ValueAxisLabelFontWeight;
			});

            this.ApplyLabelSetting(ValueAxis, (settings) =>
            {
                // The brush assigned here is ValueAxisLabelForeground as set, and later changes
                // flow through the resolved Actual brush.
                settings.Foreground = this.ValueAxisLabelForeground;
            });

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.Margin = this.ValueAxisLabelMargin;
			});

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.Opacity = this.ValueAxisLabelOpacity;
			});

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.Padding = this.ValueAxisLabelPadding;
			});

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.TextDecorations = this.ValueAxisLabelTextDecorations;
			});

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.TextWrapping = this.ValueAxisLabelTextWrapping;
			});

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.FontSize = this.ValueAxisLabelFontSize;
			});

			this.ApplyLabelSetting(ValueAxis, (settings) =>
			{
				settings.Location = this.Resolve(this.ValueAxisLabelLocation);
			});

            this.ApplyLabelSetting(ValueAxis, (settings) =>
            {
                settings.Angle = this.ValueAxisLabelAngle;
            });

			this.ApplyTitleSetting(ValueAxis, (settings) =>
			{
				// A null value axis title font family is skipped, so the axis default stays in
				// place.
				if (this.ValueAxisTitleFontFamily != null)
				{
					settings.FontFamily = this.ValueAxisTitleFontFamily;
				}
			});

			this.ApplyTitleSetting(ValueAxis, (settings) =>
			{
				settings.FontStretch = this.ValueAxisTitleFontStretch;
			});

			this.ApplyTitleSetting(ValueAxis, (settings) =>
			{
				settings.FontStyle = this.ValueAxisTitleFontStyle;
			});

			this.ApplyTitleSetting(ValueAxis, (settings) =>
			{
				settings.FontWeight = this.ValueAxisTitleFontWeight;
			});

			this.ApplyTitleSetting(ValueAxis, (settings) =>
			{
				settings.Foreground = this.ValueAxisTitleForeground;
			});

			this.ApplyTitleSetting(ValueAxis, (settings) =>
			{
				settings.Margin = this.ValueAxisTitleMargin;
			});

			this.ApplyTitleSetting(ValueAxis, (settings) =>
			{
				settings.Opacity = this.ValueAxisTitleOpacity;
			});

			this.ApplyTitleSetting(ValueAxis, (settings) =>
			{
				// A font size of zero or less is skipped, which keeps the title's existing font
				// size. The field defaults to 0, so by default nothing is applied.
				if (this.ValueAxisTitleFontSize > 0)
				{
					settings.FontSize = this.ValueAxisTitleFontSize;
				}
			});

			this.ApplyTitleSetting(ValueAxis, (settings) =>
			{
				// The title angle is applied last, repeating the value InitializeValueAxis already
				// set.
				settings.Angle = this.ValueAxisTitleAngle;
			});
		} 
		#endregion // InitializeValueAxisOverridePlatform

		#endregion // Methods
		#endregion // Protected
		#endregion // Methods
	}
} 
