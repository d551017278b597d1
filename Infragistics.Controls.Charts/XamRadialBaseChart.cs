namespace Infragistics.Controls.Charts
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Xml.Serialization;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Infragistics.Controls.Charts.Util;
    using Infragistics;
    using Infragistics.Controls;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using System.Runtime.CompilerServices;

    #region Members
    public abstract partial class XamRadialBaseChart : XamDomainChart
    {
        #region Public Methods

        /// <summary>
        /// Returns the scaled angle for a given value.
        /// </summary>
        /// <param name="unscaledValue">
        /// Unscaled angle.
        /// </param>
        /// <returns>
        /// The equivalent angle (in this chart) for the given unscaled angle.
        /// </returns>
        /// <remarks>
        /// Radial chart raw data values are modified according to their 
        /// angle and value axis since the radial chart's rendering space is not rectangular.
        /// </remarks>
        public double GetScaledAngle(double unscaledValue)
        {
            // Passes through to the engine. The engine alone decides how an angle is mapped,
            // including extent and inversion.
            return this.Implementation.GetScaledAngle(unscaledValue);
        }

        /// <summary>
        /// Returns the scaled radius for a given value.
        /// </summary>
        /// <param name="unscaledValue">
        /// Unscaled radius.
        /// </param>
        /// <returns>
        /// The equivalent radius (in this chart) for the given unscaled radius.
        /// </returns>
        /// <remarks>
        /// Radial chart raw data values are modified according to their 
        /// angle and value axis since the radial chart's rendering space is not rectangular.
        /// </remarks>
        public double GetScaledValue(double unscaledValue)
        {
            // Passes through to the engine for the radius mapping.
            return this.Implementation.GetScaledValue(unscaledValue);
        }

        /// <summary>
        /// Returns the unscaled angle for a given scaled value.
        /// </summary>
        /// <param name="scaledValue">
        /// Scaled angle.
        /// </param>
        /// <returns>
        /// The equivalent angle (in this chart) for the given unscaled angle.
        /// </returns>
        /// <remarks>
        /// Radial chart raw data values are modified according to their 
        /// angle and value axis since the radial chart's rendering space is not rectangular.
        /// </remarks>
        public double GetUnscaledAngle(double scaledValue)
        {
            // The reverse of GetScaledAngle, also handled by the engine.
            return this.Implementation.GetUnscaledAngle(scaledValue);
        }

        /// <summary>
        /// Returns the unscaled radius for a given scaled radius value.
        /// </summary>
        /// <param name="scaledValue">
        /// Scaled radius.
        /// </param>
        /// <returns>
        /// The equivalent radius (in this chart) for the given unscaled radius.
        /// </returns>
        /// <remarks>
        /// Radial chart raw data values are modified according to their 
        /// angle and value axis since the radial chart's rendering space is not rectangular.
        /// </remarks>
        public double GetUnscaledValue(double scaledValue)
        {
            // The reverse of GetScaledValue, also handled by the engine.
            return this.Implementation.GetUnscaledValue(scaledValue);
        }
        #endregion
    }
    #endregion

    #region Event Invocation Methods
    public abstract partial class XamRadialBaseChart
    {
        #region Event Invocation Methods

        /// <summary>
        /// Every name here must match a case in UpdateFromImplementation and the name of a property
        /// on this class. A name left out is skipped by the bulk refresh and is never re-raised by
        /// OnImplementation_PropertyChanged. A name without a matching case is ignored.
        /// </summary>
        private static readonly string[] SyncedPropertyNames = new string[]
        {
            "ActualAngleAxisLabelForeground",
            "ActualValueAxisLabelForeground",
            "AngleAxisExtent",
            "AngleAxisInverted",
            "AngleAxisLabel",
            "AngleAxisLabelAngle",
            "AngleAxisLabelFontFamily",
            "AngleAxisLabelFontSize",
            "AngleAxisLabelFontStretch",
            "AngleAxisLabelFontStyle",
            "AngleAxisLabelFontWeight",
            "AngleAxisLabelForeground",
            "AngleAxisLabelFormat",
            "AngleAxisLabelFormatSpecifiers",
            "AngleAxisLabelHorizontalAlignment",
            "AngleAxisLabelLocation",
            "AngleAxisLabelMargin",
            "AngleAxisLabelOpacity",
            "AngleAxisLabelPadding",
            "AngleAxisLabelTextDecorations",
            "AngleAxisLabelTextWrapping",
            "AngleAxisLabelVerticalAlignment",
            "AngleAxisLabelVisibility",
            "AngleAxisMajorStroke",
            "AngleAxisMajorStrokeThickness",
            "AngleAxisMinorStroke",
            "AngleAxisMinorStrokeThickness",
            "AngleAxisStrip",
            "AngleAxisStroke",
            "AngleAxisStrokeThickness",
            "AngleAxisTickLength",
            "AngleAxisTickStroke",
            "AngleAxisTickStrokeThickness",
            "AngleAxisTitle",
            "AngleAxisTitleAlignment",
            "AngleAxisTitleAngle",
            "AngleAxisTitleFontFamily",
            "AngleAxisTitleFontSize",
            "AngleAxisTitleFontStretch",
            "AngleAxisTitleFontStyle",
            "AngleAxisTitleFontWeight",
            "AngleAxisTitleForeground",
            "AngleAxisTitleMargin",
            "AngleAxisTitleOpacity",
            "ValueAxisExtent",
            "ValueAxisInverted",
            "ValueAxisLabel",
            "ValueAxisLabelAngle",
            "ValueAxisLabelFontFamily",
            "ValueAxisLabelFontSize",
            "ValueAxisLabelFontStretch",
            "ValueAxisLabelFontStyle",
            "ValueAxisLabelFontWeight",
            "ValueAxisLabelForeground",
            "ValueAxisLabelFormat",
            "ValueAxisLabelFormatSpecifiers",
            "ValueAxisLabelHorizontalAlignment",
            "ValueAxisLabelLocation",
            "ValueAxisLabelMargin",
            "ValueAxisLabelOpacity",
            "ValueAxisLabelPadding",
            "ValueAxisLabelTextDecorations",
            "ValueAxisLabelTextWrapping",
            "ValueAxisLabelVerticalAlignment",
            "ValueAxisLabelVisibility",
            "ValueAxisMajorStroke",
            "ValueAxisMajorStrokeThickness",
            "ValueAxisMinorStroke",
            "ValueAxisMinorStrokeThickness",
            "ValueAxisStrip",
            "ValueAxisStroke",
            "ValueAxisStrokeThickness",
            "ValueAxisTickLength",
            "ValueAxisTickStroke",
            "ValueAxisTickStrokeThickness",
            "ValueAxisTitle",
            "ValueAxisTitleAlignment",
            "ValueAxisTitleAngle",
            "ValueAxisTitleFontFamily",
            "ValueAxisTitleFontSize",
            "ValueAxisTitleFontStretch",
            "ValueAxisTitleFontStyle",
            "ValueAxisTitleFontWeight",
            "ValueAxisTitleForeground",
            "ValueAxisTitleMargin",
            "ValueAxisTitleOpacity"
        };

        /// <summary>
        /// Keeps this control's dependency properties in line with the chart engine after the
        /// engine reports a change. The values are pulled in first, then the base class handles the
        /// change, and only then is a property change raised here. A listener on this control
        /// therefore always reads the value already copied from the engine.
        /// </summary>
        internal override void OnImplementation_PropertyChanged(string propertyName)
        {
            // A null or empty name is treated as "everything may have changed", so every name in
            // SyncedPropertyNames is refreshed. Names outside that list are refreshed only when
            // they arrive one at a time.
            if (string.IsNullOrEmpty(propertyName))
            {
                foreach (string name in SyncedPropertyNames)
                {
                    this.UpdateFromImplementation(name);
                }
            }
            else
            {
                // A single name is passed straight through. Names this class does not know fall
                // through the switch in UpdateFromImplementation without effect.
                this.UpdateFromImplementation(propertyName);
            }

            // The base call runs after the local refresh, so base handling sees the values already
            // copied here.
            base.OnImplementation_PropertyChanged(propertyName);

            // A change is raised here only for names in SyncedPropertyNames. The null check skips
            // the bulk case. An empty string never matches the list, so a bulk refresh raises
            // nothing from this class.
            if (propertyName != null && SyncedPropertyNames.Contains(propertyName))
            {
                this.OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Copies one engine value back onto the matching dependency property. Unknown names do
        /// nothing.
        /// </summary>
        private void UpdateFromImplementation(string propertyName)
        {
            // Reads the engine once through the casting Implementation getter instead of casting
            // again for each case.
            RadialBaseChart impl = this.Implementation;
            switch (propertyName)
            {
                // The two Actual foreground properties are read-only. They are set through their
                // private setters, which write through the property keys.
                case "ActualAngleAxisLabelForeground": this.ActualAngleAxisLabelForeground = impl.ActualAngleAxisLabelForeground; break;
                case "ActualValueAxisLabelForeground": this.ActualValueAxisLabelForeground = impl.ActualValueAxisLabelForeground; break;
                // SetCurrentValue changes the effective value without replacing a local value,
                // binding or style setter. Engine updates therefore do not break a user's binding.
                case "AngleAxisExtent": this.SetCurrentValue(AngleAxisExtentProperty, impl.AngleAxisExtent); break;
                case "AngleAxisInverted": this.SetCurrentValue(AngleAxisInvertedProperty, impl.AngleAxisInverted); break;
                case "AngleAxisLabel": this.SetCurrentValue(AngleAxisLabelProperty, impl.AngleAxisLabel); break;
                case "AngleAxisLabelAngle": this.SetCurrentValue(AngleAxisLabelAngleProperty, impl.AngleAxisLabelAngle); break;
                case "AngleAxisLabelFontFamily": this.SetCurrentValue(AngleAxisLabelFontFamilyProperty, impl.AngleAxisLabelFontFamily); break;
                case "AngleAxisLabelFontSize": this.SetCurrentValue(AngleAxisLabelFontSizeProperty, impl.AngleAxisLabelFontSize); break;
                case "AngleAxisLabelFontStretch": this.SetCurrentValue(AngleAxisLabelFontStretchProperty, impl.AngleAxisLabelFontStretch); break;
                case "AngleAxisLabelFontStyle": this.SetCurrentValue(AngleAxisLabelFontStyleProperty, impl.AngleAxisLabelFontStyle); break;
                case "AngleAxisLabelFontWeight": this.SetCurrentValue(AngleAxisLabelFontWeightProperty, impl.AngleAxisLabelFontWeight); break;
                case "AngleAxisLabelForeground": this.SetCurrentValue(AngleAxisLabelForegroundProperty, impl.AngleAxisLabelForeground); break;
                case "AngleAxisLabelFormat": this.SetCurrentValue(AngleAxisLabelFormatProperty, impl.AngleAxisLabelFormat); break;
                case "AngleAxisLabelFormatSpecifiers": this.SetCurrentValue(AngleAxisLabelFormatSpecifiersProperty, impl.AngleAxisLabelFormatSpecifiers); break;
                case "AngleAxisLabelHorizontalAlignment": this.SetCurrentValue(AngleAxisLabelHorizontalAlignmentProperty, impl.AngleAxisLabelHorizontalAlignment); break;
                case "AngleAxisLabelLocation": this.SetCurrentValue(AngleAxisLabelLocationProperty, impl.AngleAxisLabelLocation); break;
                case "AngleAxisLabelMargin": this.SetCurrentValue(AngleAxisLabelMarginProperty, impl.AngleAxisLabelMargin); break;
                case "AngleAxisLabelOpacity": this.SetCurrentValue(AngleAxisLabelOpacityProperty, impl.AngleAxisLabelOpacity); break;
                case "AngleAxisLabelPadding": this.SetCurrentValue(AngleAxisLabelPaddingProperty, impl.AngleAxisLabelPadding); break;
                case "AngleAxisLabelTextDecorations": this.SetCurrentValue(AngleAxisLabelTextDecorationsProperty, impl.AngleAxisLabelTextDecorations); break;
                case "AngleAxisLabelTextWrapping": this.SetCurrentValue(AngleAxisLabelTextWrappingProperty, impl.AngleAxisLabelTextWrapping); break;
                case "AngleAxisLabelVerticalAlignment": this.SetCurrentValue(AngleAxisLabelVerticalAlignmentProperty, impl.AngleAxisLabelVerticalAlignment); break;
                case "AngleAxisLabelVisibility": this.SetCurrentValue(AngleAxisLabelVisibilityProperty, impl.AngleAxisLabelVisibility); break;
                case "AngleAxisMajorStroke": this.SetCurrentValue(AngleAxisMajorStrokeProperty, impl.AngleAxisMajorStroke); break;
                case "AngleAxisMajorStrokeThickness": this.SetCurrentValue(AngleAxisMajorStrokeThicknessProperty, impl.AngleAxisMajorStrokeThickness); break;
                case "AngleAxisMinorStroke": this.SetCurrentValue(AngleAxisMinorStrokeProperty, impl.AngleAxisMinorStroke); break;
                case "AngleAxisMinorStrokeThickness": this.SetCurrentValue(AngleAxisMinorStrokeThicknessProperty, impl.AngleAxisMinorStrokeThickness); break;
                case "AngleAxisStrip": this.SetCurrentValue(AngleAxisStripProperty, impl.AngleAxisStrip); break;
                case "AngleAxisStroke": this.SetCurrentValue(AngleAxisStrokeProperty, impl.AngleAxisStroke); break;
                case "AngleAxisStrokeThickness": this.SetCurrentValue(AngleAxisStrokeThicknessProperty, impl.AngleAxisStrokeThickness); break;
                case "AngleAxisTickLength": this.SetCurrentValue(AngleAxisTickLengthProperty, impl.AngleAxisTickLength); break;
                case "AngleAxisTickStroke": this.SetCurrentValue(AngleAxisTickStrokeProperty, impl.AngleAxisTickStroke); break;
                case "AngleAxisTickStrokeThickness": this.SetCurrentValue(AngleAxisTickStrokeThicknessProperty, impl.AngleAxisTickStrokeThickness); break;
                case "AngleAxisTitle": this.SetCurrentValue(AngleAxisTitleProperty, impl.AngleAxisTitle); break;
                case "AngleAxisTitleAlignment": this.SetCurrentValue(AngleAxisTitleAlignmentProperty, impl.AngleAxisTitleAlignment); break;
                case "AngleAxisTitleAngle": this.SetCurrentValue(AngleAxisTitleAngleProperty, impl.AngleAxisTitleAngle); break;
                case "AngleAxisTitleFontFamily": this.SetCurrentValue(AngleAxisTitleFontFamilyProperty, impl.AngleAxisTitleFontFamily); break;
                case "AngleAxisTitleFontSize": this.SetCurrentValue(AngleAxisTitleFontSizeProperty, impl.AngleAxisTitleFontSize); break;
                case "AngleAxisTitleFontStretch": this.SetCurrentValue(AngleAxisTitleFontStretchProperty, impl.AngleAxisTitleFontStretch); break;
                case "AngleAxisTitleFontStyle": this.SetCurrentValue(AngleAxisTitleFontStyleProperty, impl.AngleAxisTitleFontStyle); break;
                case "AngleAxisTitleFontWeight": this.SetCurrentValue(AngleAxisTitleFontWeightProperty, impl.AngleAxisTitleFontWeight); break;
                case "AngleAxisTitleForeground": this.SetCurrentValue(AngleAxisTitleForegroundProperty, impl.AngleAxisTitleForeground); break;
                case "AngleAxisTitleMargin": this.SetCurrentValue(AngleAxisTitleMarginProperty, impl.AngleAxisTitleMargin); break;
                case "AngleAxisTitleOpacity": this.SetCurrentValue(AngleAxisTitleOpacityProperty, impl.AngleAxisTitleOpacity); break;
                case "ValueAxisExtent": this.SetCurrentValue(ValueAxisExtentProperty, impl.ValueAxisExtent); break;
                case "ValueAxisInverted": this.SetCurrentValue(ValueAxisInvertedProperty, impl.ValueAxisInverted); break;
                case "ValueAxisLabel": this.SetCurrentValue(ValueAxisLabelProperty, impl.ValueAxisLabel); break;
                case "ValueAxisLabelAngle": this.SetCurrentValue(ValueAxisLabelAngleProperty, impl.ValueAxisLabelAngle); break;
                case "ValueAxisLabelFontFamily": this.SetCurrentValue(ValueAxisLabelFontFamilyProperty, impl.ValueAxisLabelFontFamily); break;
                case "ValueAxisLabelFontSize": this.SetCurrentValue(ValueAxisLabelFontSizeProperty, impl.ValueAxisLabelFontSize); break;
                case "ValueAxisLabelFontStretch": this.SetCurrentValue(ValueAxisLabelFontStretchProperty, impl.ValueAxisLabelFontStretch); break;
                case "ValueAxisLabelFontStyle": this.SetCurrentValue(ValueAxisLabelFontStyleProperty, impl.ValueAxisLabelFontStyle); break;
                case "ValueAxisLabelFontWeight": this.SetCurrentValue(ValueAxisLabelFontWeightProperty, impl.ValueAxisLabelFontWeight); break;
                case "ValueAxisLabelForeground": this.SetCurrentValue(ValueAxisLabelForegroundProperty, impl.ValueAxisLabelForeground); break;
                case "ValueAxisLabelFormat": this.SetCurrentValue(ValueAxisLabelFormatProperty, impl.ValueAxisLabelFormat); break;
                case "ValueAxisLabelFormatSpecifiers": this.SetCurrentValue(ValueAxisLabelFormatSpecifiersProperty, impl.ValueAxisLabelFormatSpecifiers); break;
                case "ValueAxisLabelHorizontalAlignment": this.SetCurrentValue(ValueAxisLabelHorizontalAlignmentProperty, impl.ValueAxisLabelHorizontalAlignment); break;
                case "ValueAxisLabelLocation": this.SetCurrentValue(ValueAxisLabelLocationProperty, impl.ValueAxisLabelLocation); break;
                case "ValueAxisLabelMargin": this.SetCurrentValue(ValueAxisLabelMarginProperty, impl.ValueAxisLabelMargin); break;
                case "ValueAxisLabelOpacity": this.SetCurrentValue(ValueAxisLabelOpacityProperty, impl.ValueAxisLabelOpacity); break;
                case "ValueAxisLabelPadding": this.SetCurrentValue(ValueAxisLabelPaddingProperty, impl.ValueAxisLabelPadding); break;
                case "ValueAxisLabelTextDecorations": this.SetCurrentValue(ValueAxisLabelTextDecorationsProperty, impl.ValueAxisLabelTextDecorations); break;
                case "ValueAxisLabelTextWrapping": this.SetCurrentValue(ValueAxisLabelTextWrappingProperty, impl.ValueAxisLabelTextWrapping); break;
                case "ValueAxisLabelVerticalAlignment": this.SetCurrentValue(ValueAxisLabelVerticalAlignmentProperty, impl.ValueAxisLabelVerticalAlignment); break;
                case "ValueAxisLabelVisibility": this.SetCurrentValue(ValueAxisLabelVisibilityProperty, impl.ValueAxisLabelVisibility); break;
                case "ValueAxisMajorStroke": this.SetCurrentValue(ValueAxisMajorStrokeProperty, impl.ValueAxisMajorStroke); break;
                case "ValueAxisMajorStrokeThickness": this.SetCurrentValue(ValueAxisMajorStrokeThicknessProperty, impl.ValueAxisMajorStrokeThickness); break;
                case "ValueAxisMinorStroke": this.SetCurrentValue(ValueAxisMinorStrokeProperty, impl.ValueAxisMinorStroke); break;
                case "ValueAxisMinorStrokeThickness": this.SetCurrentValue(ValueAxisMinorStrokeThicknessProperty, impl.ValueAxisMinorStrokeThickness); break;
                case "ValueAxisStrip": this.SetCurrentValue(ValueAxisStripProperty, impl.ValueAxisStrip); break;
                case "ValueAxisStroke": this.SetCurrentValue(ValueAxisStrokeProperty, impl.ValueAxisStroke); break;
                case "ValueAxisStrokeThickness": this.SetCurrentValue(ValueAxisStrokeThicknessProperty, impl.ValueAxisStrokeThickness); break;
                case "ValueAxisTickLength": this.SetCurrentValue(ValueAxisTickLengthProperty, impl.ValueAxisTickLength); break;
                case "ValueAxisTickStroke": this.SetCurrentValue(ValueAxisTickStrokeProperty, impl.ValueAxisTickStroke); break;
                case "ValueAxisTickStrokeThickness": this.SetCurrentValue(ValueAxisTickStrokeThicknessProperty, impl.ValueAxisTickStrokeThickness); break;
                case "ValueAxisTitle": this.SetCurrentValue(ValueAxisTitleProperty, impl.ValueAxisTitle); break;
                case "ValueAxisTitleAlignment": this.SetCurrentValue(ValueAxisTitleAlignmentProperty, impl.ValueAxisTitleAlignment); break;
                case "ValueAxisTitleAngle": this.SetCurrentValue(ValueAxisTitleAngleProperty, impl.ValueAxisTitleAngle); break;
                case "ValueAxisTitleFontFamily": this.SetCurrentValue(ValueAxisTitleFontFamilyProperty, impl.ValueAxisTitleFontFamily); break;
                case "ValueAxisTitleFontSize": this.SetCurrentValue(ValueAxisTitleFontSizeProperty, impl.ValueAxisTitleFontSize); break;
                case "ValueAxisTitleFontStretch": this.SetCurrentValue(ValueAxisTitleFontStretchProperty, impl.ValueAxisTitleFontStretch); break;
                case "ValueAxisTitleFontStyle": this.SetCurrentValue(ValueAxisTitleFontStyleProperty, impl.ValueAxisTitleFontStyle); break;
                case "ValueAxisTitleFontWeight": this.SetCurrentValue(ValueAxisTitleFontWeightProperty, impl.ValueAxisTitleFontWeight); break;
                case "ValueAxisTitleForeground": this.SetCurrentValue(ValueAxisTitleForegroundProperty, impl.ValueAxisTitleForeground); break;
                case "ValueAxisTitleMargin": this.SetCurrentValue(ValueAxisTitleMarginProperty, impl.ValueAxisTitleMargin); break;
                case "ValueAxisTitleOpacity": this.SetCurrentValue(ValueAxisTitleOpacityProperty, impl.ValueAxisTitleOpacity); break;
            }
        }
        #endregion
    }
    #endregion

    #region Properties
    public abstract partial class XamRadialBaseChart
    {
        #region Properties

        /// <summary>
        /// The engine is stored in the base field and cast here on each read. The cast holds
        /// because the only constructor accepts a RadialBaseChart.
        /// </summary>
        internal RadialBaseChart Implementation
        {
            get { return (RadialBaseChart)_implementation; }
        }

        /// <summary>
        /// Gets the effective label foreground of the angle axis.
        /// </summary>
        public Brush ActualAngleAxisLabelForeground
        {
            get { return (Brush)this.GetValue(ActualAngleAxisLabelForegroundProperty); }
            // The private setter writes through the key, because a read-only property cannot be
            // set by its public identifier.
            private set { this.SetValue(ActualAngleAxisLabelForegroundPropertyKey, value); }
        }

        /// <summary>
        /// Gets the effective label foreground of the value axis.
        /// </summary>
        public Brush ActualValueAxisLabelForeground
        {
            get { return (Brush)this.GetValue(ActualValueAxisLabelForegroundProperty); }
            // Set only from UpdateFromImplementation, through the property key.
            private set { this.SetValue(ActualValueAxisLabelForegroundPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the extent of the angle axis.
        /// </summary>
        public double AngleAxisExtent
        {
            get { return (double)this.GetValue(AngleAxisExtentProperty); }
            set { this.SetValue(AngleAxisExtentProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the angle axis is inverted.
        /// </summary>
        public bool AngleAxisInverted
        {
            get { return (bool)this.GetValue(AngleAxisInvertedProperty); }
            set { this.SetValue(AngleAxisInvertedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the label of the angle axis.
        /// </summary>
        public object AngleAxisLabel
        {
            // The value is returned as stored, without a cast, because any object is allowed.
            get { return this.GetValue(AngleAxisLabelProperty); }
            set { this.SetValue(AngleAxisLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the angle of the angle axis labels.
        /// </summary>
        public double AngleAxisLabelAngle
        {
            get { return (double)this.GetValue(AngleAxisLabelAngleProperty); }
            set { this.SetValue(AngleAxisLabelAngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font family of the angle axis labels.
        /// </summary>
        public FontFamily AngleAxisLabelFontFamily
        {
            get { return (FontFamily)this.GetValue(AngleAxisLabelFontFamilyProperty); }
            set { this.SetValue(AngleAxisLabelFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size of the angle axis labels.
        /// </summary>
        public double AngleAxisLabelFontSize
        {
            get { return (double)this.GetValue(AngleAxisLabelFontSizeProperty); }
            set { this.SetValue(AngleAxisLabelFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font stretch of the angle axis labels.
        /// </summary>
        public FontStretch AngleAxisLabelFontStretch
        {
            get { return (FontStretch)this.GetValue(AngleAxisLabelFontStretchProperty); }
            set { this.SetValue(AngleAxisLabelFontStretchProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font style of the angle axis labels.
        /// </summary>
        public FontStyle AngleAxisLabelFontStyle
        {
            get { return (FontStyle)this.GetValue(AngleAxisLabelFontStyleProperty); }
            set { this.SetValue(AngleAxisLabelFontStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font weight of the angle axis labels.
        /// </summary>
        public FontWeight AngleAxisLabelFontWeight
        {
            get { return (FontWeight)this.GetValue(AngleAxisLabelFontWeightProperty); }
            set { this.SetValue(AngleAxisLabelFontWeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the foreground of the angle axis labels.
        /// </summary>
        public Brush AngleAxisLabelForeground
        {
            get { return (Brush)this.GetValue(AngleAxisLabelForegroundProperty); }
            set { this.SetValue(AngleAxisLabelForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format of the angle axis labels.
        /// </summary>
        public string AngleAxisLabelFormat
        {
            get { return (string)this.GetValue(AngleAxisLabelFormatProperty); }
            set { this.SetValue(AngleAxisLabelFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format specifiers of the angle axis labels.
        /// </summary>
        [JsonAPITreatAsCollection("FormatSpecifier")]
        public object[] AngleAxisLabelFormatSpecifiers
        {
            // The returned value is the stored array reference.
            get { return (object[])this.GetValue(AngleAxisLabelFormatSpecifiersProperty); }
            set { this.SetValue(AngleAxisLabelFormatSpecifiersProperty, value); }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the angle axis labels.
        /// </summary>
        public HorizontalAlignment AngleAxisLabelHorizontalAlignment
        {
            get { return (HorizontalAlignment)this.GetValue(AngleAxisLabelHorizontalAlignmentProperty); }
            set { this.SetValue(AngleAxisLabelHorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the location of the angle axis labels.
        /// </summary>
        public AngleAxisLabelLocation AngleAxisLabelLocation
        {
            get { return (AngleAxisLabelLocation)this.GetValue(AngleAxisLabelLocationProperty); }
            set { this.SetValue(AngleAxisLabelLocationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the margin of the angle axis labels.
        /// </summary>
        public Thickness AngleAxisLabelMargin
        {
            get { return (Thickness)this.GetValue(AngleAxisLabelMarginProperty); }
            set { this.SetValue(AngleAxisLabelMarginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the opacity of the angle axis labels.
        /// </summary>
        public double AngleAxisLabelOpacity
        {
            get { return (double)this.GetValue(AngleAxisLabelOpacityProperty); }
            set { this.SetValue(AngleAxisLabelOpacityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the padding of the angle axis labels.
        /// </summary>
        public Thickness AngleAxisLabelPadding
        {
            get { return (Thickness)this.GetValue(AngleAxisLabelPaddingProperty); }
            set { this.SetValue(AngleAxisLabelPaddingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text decorations of the angle axis labels.
        /// </summary>
        public TextDecorationCollection AngleAxisLabelTextDecorations
        {
            get { return (TextDecorationCollection)this.GetValue(AngleAxisLabelTextDecorationsProperty); }
            set { this.SetValue(AngleAxisLabelTextDecorationsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text wrapping of the angle axis labels.
        /// </summary>
        public TextWrapping AngleAxisLabelTextWrapping
        {
            get { return (TextWrapping)this.GetValue(AngleAxisLabelTextWrappingProperty); }
            set { this.SetValue(AngleAxisLabelTextWrappingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vertical alignment of the angle axis labels.
        /// </summary>
        public VerticalAlignment AngleAxisLabelVerticalAlignment
        {
            get { return (VerticalAlignment)this.GetValue(AngleAxisLabelVerticalAlignmentProperty); }
            set { this.SetValue(AngleAxisLabelVerticalAlignmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the angle axis labels.
        /// </summary>
        public Visibility AngleAxisLabelVisibility
        {
            get { return (Visibility)this.GetValue(AngleAxisLabelVisibilityProperty); }
            set { this.SetValue(AngleAxisLabelVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the major stroke of the angle axis.
        /// </summary>
        public Brush AngleAxisMajorStroke
        {
            get { return (Brush)this.GetValue(AngleAxisMajorStrokeProperty); }
            set { this.SetValue(AngleAxisMajorStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the major stroke thickness of the angle axis.
        /// </summary>
        public double AngleAxisMajorStrokeThickness
        {
            get { return (double)this.GetValue(AngleAxisMajorStrokeThicknessProperty); }
            set { this.SetValue(AngleAxisMajorStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minor stroke of the angle axis.
        /// </summary>
        public Brush AngleAxisMinorStroke
        {
            get { return (Brush)this.GetValue(AngleAxisMinorStrokeProperty); }
            set { this.SetValue(AngleAxisMinorStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minor stroke thickness of the angle axis.
        /// </summary>
        public double AngleAxisMinorStrokeThickness
        {
            get { return (double)this.GetValue(AngleAxisMinorStrokeThicknessProperty); }
            set { this.SetValue(AngleAxisMinorStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the strip brush of the angle axis.
        /// </summary>
        public Brush AngleAxisStrip
        {
            get { return (Brush)this.GetValue(AngleAxisStripProperty); }
            set { this.SetValue(AngleAxisStripProperty, value); }
        }

        /// <summary>
        /// Gets or sets the stroke of the angle axis.
        /// </summary>
        public Brush AngleAxisStroke
        {
            get { return (Brush)this.GetValue(AngleAxisStrokeProperty); }
            set { this.SetValue(AngleAxisStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the stroke thickness of the angle axis.
        /// </summary>
        public double AngleAxisStrokeThickness
        {
            get { return (double)this.GetValue(AngleAxisStrokeThicknessProperty); }
            set { this.SetValue(AngleAxisStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tick length of the angle axis.
        /// </summary>
        public double AngleAxisTickLength
        {
            get { return (double)this.GetValue(AngleAxisTickLengthProperty); }
            set { this.SetValue(AngleAxisTickLengthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tick stroke of the angle axis.
        /// </summary>
        public Brush AngleAxisTickStroke
        {
            get { return (Brush)this.GetValue(AngleAxisTickStrokeProperty); }
            set { this.SetValue(AngleAxisTickStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tick stroke thickness of the angle axis.
        /// </summary>
        public double AngleAxisTickStrokeThickness
        {
            get { return (double)this.GetValue(AngleAxisTickStrokeThicknessProperty); }
            set { this.SetValue(AngleAxisTickStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the title of the angle axis.
        /// </summary>
        public string AngleAxisTitle
        {
            get { return (string)this.GetValue(AngleAxisTitleProperty); }
            set { this.SetValue(AngleAxisTitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the alignment of the angle axis title.
        /// </summary>
        public HorizontalAlignment AngleAxisTitleAlignment
        {
            // The angle axis title uses HorizontalAlignment, unlike the value axis title, which
            // uses VerticalAlignment.
            get { return (HorizontalAlignment)this.GetValue(AngleAxisTitleAlignmentProperty); }
            set { this.SetValue(AngleAxisTitleAlignmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the angle of the angle axis title.
        /// </summary>
        public double AngleAxisTitleAngle
        {
            get { return (double)this.GetValue(AngleAxisTitleAngleProperty); }
            set { this.SetValue(AngleAxisTitleAngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font family of the angle axis title.
        /// </summary>
        public FontFamily AngleAxisTitleFontFamily
        {
            get { return (FontFamily)this.GetValue(AngleAxisTitleFontFamilyProperty); }
            set { this.SetValue(AngleAxisTitleFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size of the angle axis title.
        /// </summary>
        public double AngleAxisTitleFontSize
        {
            get { return (double)this.GetValue(AngleAxisTitleFontSizeProperty); }
            set { this.SetValue(AngleAxisTitleFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font stretch of the angle axis title.
        /// </summary>
        public FontStretch AngleAxisTitleFontStretch
        {
            get { return (FontStretch)this.GetValue(AngleAxisTitleFontStretchProperty); }
            set { this.SetValue(AngleAxisTitleFontStretchProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font style of the angle axis title.
        /// </summary>
        public FontStyle AngleAxisTitleFontStyle
        {
            get { return (FontStyle)this.GetValue(AngleAxisTitleFontStyleProperty); }
            set { this.SetValue(AngleAxisTitleFontStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font weight of the angle axis title.
        /// </summary>
        public FontWeight AngleAxisTitleFontWeight
        {
            get { return (FontWeight)this.GetValue(AngleAxisTitleFontWeightProperty); }
            set { this.SetValue(AngleAxisTitleFontWeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the foreground of the angle axis title.
        /// </summary>
        public Brush AngleAxisTitleForeground
        {
            get { return (Brush)this.GetValue(AngleAxisTitleForegroundProperty); }
            set { this.SetValue(AngleAxisTitleForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the margin of the angle axis title.
        /// </summary>
        public Thickness AngleAxisTitleMargin
        {
            get { return (Thickness)this.GetValue(AngleAxisTitleMarginProperty); }
            set { this.SetValue(AngleAxisTitleMarginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the opacity of the angle axis title.
        /// </summary>
        public double AngleAxisTitleOpacity
        {
            get { return (double)this.GetValue(AngleAxisTitleOpacityProperty); }
            set { this.SetValue(AngleAxisTitleOpacityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the extent of the value axis.
        /// </summary>
        public double ValueAxisExtent
        {
            get { return (double)this.GetValue(ValueAxisExtentProperty); }
            set { this.SetValue(ValueAxisExtentProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the value axis is inverted.
        /// </summary>
        public bool ValueAxisInverted
        {
            get { return (bool)this.GetValue(ValueAxisInvertedProperty); }
            set { this.SetValue(ValueAxisInvertedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the label of the value axis.
        /// </summary>
        public object ValueAxisLabel
        {
            get { return this.GetValue(ValueAxisLabelProperty); }
            set { this.SetValue(ValueAxisLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the angle of the value axis labels.
        /// </summary>
        public double ValueAxisLabelAngle
        {
            get { return (double)this.GetValue(ValueAxisLabelAngleProperty); }
            set { this.SetValue(ValueAxisLabelAngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font family of the value axis labels.
        /// </summary>
        public FontFamily ValueAxisLabelFontFamily
        {
            get { return (FontFamily)this.GetValue(ValueAxisLabelFontFamilyProperty); }
            set { this.SetValue(ValueAxisLabelFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size of the value axis labels.
        /// </summary>
        public double ValueAxisLabelFontSize
        {
            get { return (double)this.GetValue(ValueAxisLabelFontSizeProperty); }
            set { this.SetValue(ValueAxisLabelFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font stretch of the value axis labels.
        /// </summary>
        public FontStretch ValueAxisLabelFontStretch
        {
            get { return (FontStretch)this.GetValue(ValueAxisLabelFontStretchProperty); }
            set { this.SetValue(ValueAxisLabelFontStretchProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font style of the value axis labels.
        /// </summary>
        public FontStyle ValueAxisLabelFontStyle
        {
            get { return (FontStyle)this.GetValue(ValueAxisLabelFontStyleProperty); }
            set { this.SetValue(ValueAxisLabelFontStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font weight of the value axis labels.
        /// </summary>
        public FontWeight ValueAxisLabelFontWeight
        {
            get { return (FontWeight)this.GetValue(ValueAxisLabelFontWeightProperty); }
            set { this.SetValue(ValueAxisLabelFontWeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the foreground of the value axis labels.
        /// </summary>
        public Brush ValueAxisLabelForeground
        {
            get { return (Brush)this.GetValue(ValueAxisLabelForegroundProperty); }
            set { this.SetValue(ValueAxisLabelForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format of the value axis labels.
        /// </summary>
        public string ValueAxisLabelFormat
        {
            get { return (string)this.GetValue(ValueAxisLabelFormatProperty); }
            set { this.SetValue(ValueAxisLabelFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets the format specifiers of the value axis labels.
        /// </summary>
        [JsonAPITreatAsCollection("FormatSpecifier")]
        public object[] ValueAxisLabelFormatSpecifiers
        {
            get { return (object[])this.GetValue(ValueAxisLabelFormatSpecifiersProperty); }
            set { this.SetValue(ValueAxisLabelFormatSpecifiersProperty, value); }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the value axis labels.
        /// </summary>
        public HorizontalAlignment ValueAxisLabelHorizontalAlignment
        {
            get { return (HorizontalAlignment)this.GetValue(ValueAxisLabelHorizontalAlignmentProperty); }
            set { this.SetValue(ValueAxisLabelHorizontalAlignmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the location of the value axis labels.
        /// </summary>
        public ValueAxisLabelLocation ValueAxisLabelLocation
        {
            get { return (ValueAxisLabelLocation)this.GetValue(ValueAxisLabelLocationProperty); }
            set { this.SetValue(ValueAxisLabelLocationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the margin of the value axis labels.
        /// </summary>
        public Thickness ValueAxisLabelMargin
        {
            get { return (Thickness)this.GetValue(ValueAxisLabelMarginProperty); }
            set { this.SetValue(ValueAxisLabelMarginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the opacity of the value axis labels.
        /// </summary>
        public double ValueAxisLabelOpacity
        {
            get { return (double)this.GetValue(ValueAxisLabelOpacityProperty); }
            set { this.SetValue(ValueAxisLabelOpacityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the padding of the value axis labels.
        /// </summary>
        public Thickness ValueAxisLabelPadding
        {
            get { return (Thickness)this.GetValue(ValueAxisLabelPaddingProperty); }
            set { this.SetValue(ValueAxisLabelPaddingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text decorations of the value axis labels.
        /// </summary>
        public TextDecorationCollection ValueAxisLabelTextDecorations
        {
            get { return (TextDecorationCollection)this.GetValue(ValueAxisLabelTextDecorationsProperty); }
            set { this.SetValue(ValueAxisLabelTextDecorationsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text wrapping of the value axis labels.
        /// </summary>
        public TextWrapping ValueAxisLabelTextWrapping
        {
            get { return (TextWrapping)this.GetValue(ValueAxisLabelTextWrappingProperty); }
            set { this.SetValue(ValueAxisLabelTextWrappingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vertical alignment of the value axis labels.
        /// </summary>
        public VerticalAlignment ValueAxisLabelVerticalAlignment
        {
            get { return (VerticalAlignment)this.GetValue(ValueAxisLabelVerticalAlignmentProperty); }
            set { this.SetValue(ValueAxisLabelVerticalAlignmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the value axis labels.
        /// </summary>
        public Visibility ValueAxisLabelVisibility
        {
            get { return (Visibility)this.GetValue(ValueAxisLabelVisibilityProperty); }
            set { this.SetValue(ValueAxisLabelVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the major stroke of the value axis.
        /// </summary>
        public Brush ValueAxisMajorStroke
        {
            get { return (Brush)this.GetValue(ValueAxisMajorStrokeProperty); }
            set { this.SetValue(ValueAxisMajorStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the major stroke thickness of the value axis.
        /// </summary>
        public double ValueAxisMajorStrokeThickness
        {
            get { return (double)this.GetValue(ValueAxisMajorStrokeThicknessProperty); }
            set { this.SetValue(ValueAxisMajorStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minor stroke of the value axis.
        /// </summary>
        public Brush ValueAxisMinorStroke
        {
            get { return (Brush)this.GetValue(ValueAxisMinorStrokeProperty); }
            set { this.SetValue(ValueAxisMinorStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minor stroke thickness of the value axis.
        /// </summary>
        public double ValueAxisMinorStrokeThickness
        {
            get { return (double)this.GetValue(ValueAxisMinorStrokeThicknessProperty); }
            set { this.SetValue(ValueAxisMinorStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the strip brush of the value axis.
        /// </summary>
        public Brush ValueAxisStrip
        {
            get { return (Brush)this.GetValue(ValueAxisStripProperty); }
            set { this.SetValue(ValueAxisStripProperty, value); }
        }

        /// <summary>
        /// Gets or sets the stroke of the value axis.
        /// </summary>
        public Brush ValueAxisStroke
        {
            get { return (Brush)this.GetValue(ValueAxisStrokeProperty); }
            set { this.SetValue(ValueAxisStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the stroke thickness of the value axis.
        /// </summary>
        public double ValueAxisStrokeThickness
        {
            get { return (double)this.GetValue(ValueAxisStrokeThicknessProperty); }
            set { this.SetValue(ValueAxisStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tick length of the value axis.
        /// </summary>
        public double ValueAxisTickLength
        {
            get { return (double)this.GetValue(ValueAxisTickLengthProperty); }
            set { this.SetValue(ValueAxisTickLengthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tick stroke of the value axis.
        /// </summary>
        public Brush ValueAxisTickStroke
        {
            get { return (Brush)this.GetValue(ValueAxisTickStrokeProperty); }
            set { this.SetValue(ValueAxisTickStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tick stroke thickness of the value axis.
        /// </summary>
        public double ValueAxisTickStrokeThickness
        {
            get { return (double)this.GetValue(ValueAxisTickStrokeThicknessProperty); }
            set { this.SetValue(ValueAxisTickStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the title of the value axis.
        /// </summary>
        public string ValueAxisTitle
        {
            get { return (string)this.GetValue(ValueAxisTitleProperty); }
            set { this.SetValue(ValueAxisTitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the alignment of the value axis title.
        /// </summary>
        public VerticalAlignment ValueAxisTitleAlignment
        {
            // The value axis title uses VerticalAlignment, while the angle axis title uses
            // HorizontalAlignment.
            get { return (VerticalAlignment)this.GetValue(ValueAxisTitleAlignmentProperty); }
            set { this.SetValue(ValueAxisTitleAlignmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the angle of the value axis title.
        /// </summary>
        public double ValueAxisTitleAngle
        {
            get { return (double)this.GetValue(ValueAxisTitleAngleProperty); }
            set { this.SetValue(ValueAxisTitleAngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font family of the value axis title.
        /// </summary>
        public FontFamily ValueAxisTitleFontFamily
        {
            get { return (FontFamily)this.GetValue(ValueAxisTitleFontFamilyProperty); }
            set { this.SetValue(ValueAxisTitleFontFamilyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font size of the value axis title.
        /// </summary>
        public double ValueAxisTitleFontSize
        {
            get { return (double)this.GetValue(ValueAxisTitleFontSizeProperty); }
            set { this.SetValue(ValueAxisTitleFontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font stretch of the value axis title.
        /// </summary>
        public FontStretch ValueAxisTitleFontStretch
        {
            get { return (FontStretch)this.GetValue(ValueAxisTitleFontStretchProperty); }
            set { this.SetValue(ValueAxisTitleFontStretchProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font style of the value axis title.
        /// </summary>
        public FontStyle ValueAxisTitleFontStyle
        {
            get { return (FontStyle)this.GetValue(ValueAxisTitleFontStyleProperty); }
            set { this.SetValue(ValueAxisTitleFontStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the font weight of the value axis title.
        /// </summary>
        public FontWeight ValueAxisTitleFontWeight
        {
            get { return (FontWeight)this.GetValue(ValueAxisTitleFontWeightProperty); }
            set { this.SetValue(ValueAxisTitleFontWeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the foreground of the value axis title.
        /// </summary>
        public Brush ValueAxisTitleForeground
        {
            get { return (Brush)this.GetValue(ValueAxisTitleForegroundProperty); }
            set { this.SetValue(ValueAxisTitleForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the margin of the value axis title.
        /// </summary>
        public Thickness ValueAxisTitleMargin
        {
            get { return (Thickness)this.GetValue(ValueAxisTitleMarginProperty); }
            set { this.SetValue(ValueAxisTitleMarginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the opacity of the value axis title.
        /// </summary>
        public double ValueAxisTitleOpacity
        {
            get { return (double)this.GetValue(ValueAxisTitleOpacityProperty); }
            set { this.SetValue(ValueAxisTitleOpacityProperty, value); }
        }
        #endregion
    }
    #endregion

    #region Fields
    #region Dependency Property Fields

    public partial class XamRadialBaseChart
    {
        /// <summary>
        /// A read-only property registered through a private key, so only this class can set it,
        /// through the private setter. It has no default value and no change callback, so it is
        /// never pushed back to the engine.
        /// </summary>
        private static readonly DependencyPropertyKey ActualAngleAxisLabelForegroundPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActualAngleAxisLabelForeground", typeof(Brush), typeof(XamRadialBaseChart), null, null);
        /// <summary>
        /// Identifies the ActualAngleAxisLabelForeground dependency property
        /// </summary>
        /// <value>
        /// The identifier for the ActualAngleAxisLabelForeground dependency property.
        /// </value>
        public static readonly DependencyProperty ActualAngleAxisLabelForegroundProperty = ActualAngleAxisLabelForegroundPropertyKey.DependencyProperty;

        /// <summary>
        /// The value-axis version of the read-only effective foreground, handled the same way as
        /// the angle-axis version.
        /// </summary>
        private static readonly DependencyPropertyKey ActualValueAxisLabelForegroundPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("ActualValueAxisLabelForeground", typeof(Brush), typeof(XamRadialBaseChart), null, null);
        /// <summary>
        /// Identifies the ActualValueAxisLabelForeground dependency property
        /// </summary>
        /// <value>
        /// The identifier for the ActualValueAxisLabelForeground dependency property.
        /// </value>
        public static readonly DependencyProperty ActualValueAxisLabelForegroundProperty = ActualValueAxisLabelForegroundPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the AngleAxisExtent dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisExtentProperty = DependencyPropertyUtilities.Register("AngleAxisExtent", 
            typeof(double), typeof(XamRadialBaseChart), 50d, new PropertyChangedCallback((d, e) =>
            {
                // Each callback forwards the new value to the same-named engine property through
                // SetInnerProperty, passing the name as well. Keep the lambda, the cast and the
                // name string in step when adding a property.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisExtent = (double)v;  }, "AngleAxisExtent");
            }));
        /// <summary>
        /// Identifies the AngleAxisInverted dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisInvertedProperty = DependencyPropertyUtilities.Register("AngleAxisInverted", 
            typeof(bool), typeof(XamRadialBaseChart), false, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (bool)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisInverted = (bool)v;  }, "AngleAxisInverted");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabel dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelProperty = DependencyPropertyUtilities.Register("AngleAxisLabel", 
            typeof(object), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                // The label accepts any object, so the value is forwarded without a cast.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (object)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabel = v;  }, "AngleAxisLabel");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelAngle dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelAngleProperty = DependencyPropertyUtilities.Register("AngleAxisLabelAngle", 
            typeof(double), typeof(XamRadialBaseChart), 0d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelAngle = (double)v;  }, "AngleAxisLabelAngle");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelFontFamilyProperty = DependencyPropertyUtilities.Register("AngleAxisLabelFontFamily", 
            typeof(FontFamily), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontFamily)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelFontFamily = (FontFamily)v;  }, "AngleAxisLabelFontFamily");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelFontSizeProperty = DependencyPropertyUtilities.Register("AngleAxisLabelFontSize", 
            typeof(double), typeof(XamRadialBaseChart), 0d, new PropertyChangedCallback((d, e) =>
            {
                // Font sizes default to 0 for labels and titles on both axes.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelFontSize = (double)v;  }, "AngleAxisLabelFontSize");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelFontStretch dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelFontStretchProperty = DependencyPropertyUtilities.Register("AngleAxisLabelFontStretch", 
            typeof(FontStretch), typeof(XamRadialBaseChart), new FontStretch(), new PropertyChangedCallback((d, e) =>
            {
                // The font stretch, style and weight defaults are struct defaults built with new.
                // They are not named constants from the Font classes.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontStretch)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelFontStretch = (FontStretch)v;  }, "AngleAxisLabelFontStretch");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelFontStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelFontStyleProperty = DependencyPropertyUtilities.Register("AngleAxisLabelFontStyle", 
            typeof(FontStyle), typeof(XamRadialBaseChart), new FontStyle(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontStyle)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelFontStyle = (FontStyle)v;  }, "AngleAxisLabelFontStyle");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelFontWeight dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelFontWeightProperty = DependencyPropertyUtilities.Register("AngleAxisLabelFontWeight", 
            typeof(FontWeight), typeof(XamRadialBaseChart), new FontWeight(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontWeight)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelFontWeight = (FontWeight)v;  }, "AngleAxisLabelFontWeight");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelForeground dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelForegroundProperty = DependencyPropertyUtilities.Register("AngleAxisLabelForeground", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelForeground = (Brush)v;  }, "AngleAxisLabelForeground");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelFormat dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelFormatProperty = DependencyPropertyUtilities.Register("AngleAxisLabelFormat", 
            typeof(string), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (string)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelFormat = (string)v;  }, "AngleAxisLabelFormat");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelFormatSpecifiers dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelFormatSpecifiersProperty = DependencyPropertyUtilities.Register("AngleAxisLabelFormatSpecifiers", 
            typeof(object[]), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                // The array reference is forwarded as given. Changing its items in place does not
                // raise a property change, so assign a new array to update the specifiers.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (object[])e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelFormatSpecifiers = (object[])v;  }, "AngleAxisLabelFormatSpecifiers");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelHorizontalAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelHorizontalAlignmentProperty = DependencyPropertyUtilities.Register("AngleAxisLabelHorizontalAlignment", 
            typeof(HorizontalAlignment), typeof(XamRadialBaseChart), HorizontalAlignment.Center, new PropertyChangedCallback((d, e) =>
            {
                // The angle axis labels default to Center and Top. The value axis labels default
                // to Right and Center.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (HorizontalAlignment)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelHorizontalAlignment = (HorizontalAlignment)v;  }, "AngleAxisLabelHorizontalAlignment");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelLocation dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelLocationProperty = DependencyPropertyUtilities.Register("AngleAxisLabelLocation", 
            typeof(AngleAxisLabelLocation), typeof(XamRadialBaseChart), AngleAxisLabelLocation.Auto, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (AngleAxisLabelLocation)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelLocation = (AngleAxisLabelLocation)v;  }, "AngleAxisLabelLocation");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelMargin dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelMarginProperty = DependencyPropertyUtilities.Register("AngleAxisLabelMargin", 
            typeof(Thickness), typeof(XamRadialBaseChart), new Thickness(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Thickness)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelMargin = (Thickness)v;  }, "AngleAxisLabelMargin");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelOpacity dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelOpacityProperty = DependencyPropertyUtilities.Register("AngleAxisLabelOpacity", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                // Opacity defaults to 1 for labels and titles. Stroke thicknesses default to 1.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelOpacity = (double)v;  }, "AngleAxisLabelOpacity");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelPadding dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelPaddingProperty = DependencyPropertyUtilities.Register("AngleAxisLabelPadding", 
            typeof(Thickness), typeof(XamRadialBaseChart), new Thickness(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Thickness)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelPadding = (Thickness)v;  }, "AngleAxisLabelPadding");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelTextDecorations dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelTextDecorationsProperty = DependencyPropertyUtilities.Register("AngleAxisLabelTextDecorations", 
            typeof(TextDecorationCollection), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (TextDecorationCollection)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelTextDecorations = (TextDecorationCollection)v;  }, "AngleAxisLabelTextDecorations");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelTextWrapping dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelTextWrappingProperty = DependencyPropertyUtilities.Register("AngleAxisLabelTextWrapping", 
            typeof(TextWrapping), typeof(XamRadialBaseChart), TextWrapping.WrapWithOverflow, new PropertyChangedCallback((d, e) =>
            {
                // Label text wraps with overflow by default on both axes.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (TextWrapping)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelTextWrapping = (TextWrapping)v;  }, "AngleAxisLabelTextWrapping");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelVerticalAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelVerticalAlignmentProperty = DependencyPropertyUtilities.Register("AngleAxisLabelVerticalAlignment", 
            typeof(VerticalAlignment), typeof(XamRadialBaseChart), VerticalAlignment.Top, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (VerticalAlignment)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelVerticalAlignment = (VerticalAlignment)v;  }, "AngleAxisLabelVerticalAlignment");
            }));
        /// <summary>
        /// Identifies the AngleAxisLabelVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisLabelVisibilityProperty = DependencyPropertyUtilities.Register("AngleAxisLabelVisibility", 
            typeof(Visibility), typeof(XamRadialBaseChart), Visibility.Visible, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Visibility)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisLabelVisibility = (Visibility)v;  }, "AngleAxisLabelVisibility");
            }));
        /// <summary>
        /// Identifies the AngleAxisMajorStroke dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisMajorStrokeProperty = DependencyPropertyUtilities.Register("AngleAxisMajorStroke", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisMajorStroke = (Brush)v;  }, "AngleAxisMajorStroke");
            }));
        /// <summary>
        /// Identifies the AngleAxisMajorStrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisMajorStrokeThicknessProperty = DependencyPropertyUtilities.Register("AngleAxisMajorStrokeThickness", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisMajorStrokeThickness = (double)v;  }, "AngleAxisMajorStrokeThickness");
            }));
        /// <summary>
        /// Identifies the AngleAxisMinorStroke dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisMinorStrokeProperty = DependencyPropertyUtilities.Register("AngleAxisMinorStroke", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisMinorStroke = (Brush)v;  }, "AngleAxisMinorStroke");
            }));
        /// <summary>
        /// Identifies the AngleAxisMinorStrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisMinorStrokeThicknessProperty = DependencyPropertyUtilities.Register("AngleAxisMinorStrokeThickness", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisMinorStrokeThickness = (double)v;  }, "AngleAxisMinorStrokeThickness");
            }));
        /// <summary>
        /// Identifies the AngleAxisStrip dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisStripProperty = DependencyPropertyUtilities.Register("AngleAxisStrip", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisStrip = (Brush)v;  }, "AngleAxisStrip");
            }));
        /// <summary>
        /// Identifies the AngleAxisStroke dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisStrokeProperty = DependencyPropertyUtilities.Register("AngleAxisStroke", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisStroke = (Brush)v;  }, "AngleAxisStroke");
            }));
        /// <summary>
        /// Identifies the AngleAxisStrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisStrokeThicknessProperty = DependencyPropertyUtilities.Register("AngleAxisStrokeThickness", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisStrokeThickness = (double)v;  }, "AngleAxisStrokeThickness");
            }));
        /// <summary>
        /// Identifies the AngleAxisTickLength dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTickLengthProperty = DependencyPropertyUtilities.Register("AngleAxisTickLength", 
            typeof(double), typeof(XamRadialBaseChart), 8d, new PropertyChangedCallback((d, e) =>
            {
                // The angle axis tick length defaults to 8, while ValueAxisTickLength defaults to
                // 0. Only the angle axis draws ticks unless the value axis length is set.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTickLength = (double)v;  }, "AngleAxisTickLength");
            }));
        /// <summary>
        /// Identifies the AngleAxisTickStroke dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTickStrokeProperty = DependencyPropertyUtilities.Register("AngleAxisTickStroke", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTickStroke = (Brush)v;  }, "AngleAxisTickStroke");
            }));
        /// <summary>
        /// Identifies the AngleAxisTickStrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTickStrokeThicknessProperty = DependencyPropertyUtilities.Register("AngleAxisTickStrokeThickness", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTickStrokeThickness = (double)v;  }, "AngleAxisTickStrokeThickness");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitle dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleProperty = DependencyPropertyUtilities.Register("AngleAxisTitle", 
            typeof(string), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (string)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitle = (string)v;  }, "AngleAxisTitle");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleAlignmentProperty = DependencyPropertyUtilities.Register("AngleAxisTitleAlignment", 
            typeof(HorizontalAlignment), typeof(XamRadialBaseChart), HorizontalAlignment.Center, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (HorizontalAlignment)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleAlignment = (HorizontalAlignment)v;  }, "AngleAxisTitleAlignment");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleAngle dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleAngleProperty = DependencyPropertyUtilities.Register("AngleAxisTitleAngle", 
            typeof(double), typeof(XamRadialBaseChart), 0d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleAngle = (double)v;  }, "AngleAxisTitleAngle");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleFontFamilyProperty = DependencyPropertyUtilities.Register("AngleAxisTitleFontFamily", 
            typeof(FontFamily), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontFamily)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleFontFamily = (FontFamily)v;  }, "AngleAxisTitleFontFamily");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleFontSizeProperty = DependencyPropertyUtilities.Register("AngleAxisTitleFontSize", 
            typeof(double), typeof(XamRadialBaseChart), 0d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleFontSize = (double)v;  }, "AngleAxisTitleFontSize");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleFontStretch dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleFontStretchProperty = DependencyPropertyUtilities.Register("AngleAxisTitleFontStretch", 
            typeof(FontStretch), typeof(XamRadialBaseChart), new FontStretch(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontStretch)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleFontStretch = (FontStretch)v;  }, "AngleAxisTitleFontStretch");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleFontStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleFontStyleProperty = DependencyPropertyUtilities.Register("AngleAxisTitleFontStyle", 
            typeof(FontStyle), typeof(XamRadialBaseChart), new FontStyle(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontStyle)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleFontStyle = (FontStyle)v;  }, "AngleAxisTitleFontStyle");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleFontWeight dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleFontWeightProperty = DependencyPropertyUtilities.Register("AngleAxisTitleFontWeight", 
            typeof(FontWeight), typeof(XamRadialBaseChart), new FontWeight(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontWeight)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleFontWeight = (FontWeight)v;  }, "AngleAxisTitleFontWeight");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleForeground dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleForegroundProperty = DependencyPropertyUtilities.Register("AngleAxisTitleForeground", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleForeground = (Brush)v;  }, "AngleAxisTitleForeground");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleMargin dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleMarginProperty = DependencyPropertyUtilities.Register("AngleAxisTitleMargin", 
            typeof(Thickness), typeof(XamRadialBaseChart), new Thickness(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Thickness)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleMargin = (Thickness)v;  }, "AngleAxisTitleMargin");
            }));
        /// <summary>
        /// Identifies the AngleAxisTitleOpacity dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleAxisTitleOpacityProperty = DependencyPropertyUtilities.Register("AngleAxisTitleOpacity", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.AngleAxisTitleOpacity = (double)v;  }, "AngleAxisTitleOpacity");
            }));
        /// <summary>
        /// Identifies the ValueAxisExtent dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisExtentProperty = DependencyPropertyUtilities.Register("ValueAxisExtent", 
            typeof(double), typeof(XamRadialBaseChart), 50d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisExtent = (double)v;  }, "ValueAxisExtent");
            }));
        /// <summary>
        /// Identifies the ValueAxisInverted dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisInvertedProperty = DependencyPropertyUtilities.Register("ValueAxisInverted", 
            typeof(bool), typeof(XamRadialBaseChart), false, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (bool)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisInverted = (bool)v;  }, "ValueAxisInverted");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabel dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelProperty = DependencyPropertyUtilities.Register("ValueAxisLabel", 
            typeof(object), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                // The value axis label accepts any object, so, as with AngleAxisLabel, it is
                // forwarded without a cast.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (object)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabel = v;  }, "ValueAxisLabel");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelAngle dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelAngleProperty = DependencyPropertyUtilities.Register("ValueAxisLabelAngle", 
            typeof(double), typeof(XamRadialBaseChart), 0d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelAngle = (double)v;  }, "ValueAxisLabelAngle");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelFontFamilyProperty = DependencyPropertyUtilities.Register("ValueAxisLabelFontFamily", 
            typeof(FontFamily), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontFamily)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelFontFamily = (FontFamily)v;  }, "ValueAxisLabelFontFamily");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelFontSizeProperty = DependencyPropertyUtilities.Register("ValueAxisLabelFontSize", 
            typeof(double), typeof(XamRadialBaseChart), 0d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelFontSize = (double)v;  }, "ValueAxisLabelFontSize");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelFontStretch dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelFontStretchProperty = DependencyPropertyUtilities.Register("ValueAxisLabelFontStretch", 
            typeof(FontStretch), typeof(XamRadialBaseChart), new FontStretch(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontStretch)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelFontStretch = (FontStretch)v;  }, "ValueAxisLabelFontStretch");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelFontStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelFontStyleProperty = DependencyPropertyUtilities.Register("ValueAxisLabelFontStyle", 
            typeof(FontStyle), typeof(XamRadialBaseChart), new FontStyle(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontStyle)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelFontStyle = (FontStyle)v;  }, "ValueAxisLabelFontStyle");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelFontWeight dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelFontWeightProperty = DependencyPropertyUtilities.Register("ValueAxisLabelFontWeight", 
            typeof(FontWeight), typeof(XamRadialBaseChart), new FontWeight(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontWeight)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelFontWeight = (FontWeight)v;  }, "ValueAxisLabelFontWeight");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelForeground dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelForegroundProperty = DependencyPropertyUtilities.Register("ValueAxisLabelForeground", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelForeground = (Brush)v;  }, "ValueAxisLabelForeground");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelFormat dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelFormatProperty = DependencyPropertyUtilities.Register("ValueAxisLabelFormat", 
            typeof(string), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (string)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelFormat = (string)v;  }, "ValueAxisLabelFormat");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelFormatSpecifiers dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelFormatSpecifiersProperty = DependencyPropertyUtilities.Register("ValueAxisLabelFormatSpecifiers", 
            typeof(object[]), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (object[])e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelFormatSpecifiers = (object[])v;  }, "ValueAxisLabelFormatSpecifiers");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelHorizontalAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelHorizontalAlignmentProperty = DependencyPropertyUtilities.Register("ValueAxisLabelHorizontalAlignment", 
            typeof(HorizontalAlignment), typeof(XamRadialBaseChart), HorizontalAlignment.Right, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (HorizontalAlignment)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelHorizontalAlignment = (HorizontalAlignment)v;  }, "ValueAxisLabelHorizontalAlignment");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelLocation dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelLocationProperty = DependencyPropertyUtilities.Register("ValueAxisLabelLocation", 
            typeof(ValueAxisLabelLocation), typeof(XamRadialBaseChart), ValueAxisLabelLocation.Auto, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (ValueAxisLabelLocation)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelLocation = (ValueAxisLabelLocation)v;  }, "ValueAxisLabelLocation");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelMargin dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelMarginProperty = DependencyPropertyUtilities.Register("ValueAxisLabelMargin", 
            typeof(Thickness), typeof(XamRadialBaseChart), new Thickness(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Thickness)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelMargin = (Thickness)v;  }, "ValueAxisLabelMargin");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelOpacity dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelOpacityProperty = DependencyPropertyUtilities.Register("ValueAxisLabelOpacity", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelOpacity = (double)v;  }, "ValueAxisLabelOpacity");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelPadding dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelPaddingProperty = DependencyPropertyUtilities.Register("ValueAxisLabelPadding", 
            typeof(Thickness), typeof(XamRadialBaseChart), new Thickness(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Thickness)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelPadding = (Thickness)v;  }, "ValueAxisLabelPadding");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelTextDecorations dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelTextDecorationsProperty = DependencyPropertyUtilities.Register("ValueAxisLabelTextDecorations", 
            typeof(TextDecorationCollection), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (TextDecorationCollection)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelTextDecorations = (TextDecorationCollection)v;  }, "ValueAxisLabelTextDecorations");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelTextWrapping dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelTextWrappingProperty = DependencyPropertyUtilities.Register("ValueAxisLabelTextWrapping", 
            typeof(TextWrapping), typeof(XamRadialBaseChart), TextWrapping.WrapWithOverflow, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (TextWrapping)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelTextWrapping = (TextWrapping)v;  }, "ValueAxisLabelTextWrapping");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelVerticalAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelVerticalAlignmentProperty = DependencyPropertyUtilities.Register("ValueAxisLabelVerticalAlignment", 
            typeof(VerticalAlignment), typeof(XamRadialBaseChart), VerticalAlignment.Center, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (VerticalAlignment)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelVerticalAlignment = (VerticalAlignment)v;  }, "ValueAxisLabelVerticalAlignment");
            }));
        /// <summary>
        /// Identifies the ValueAxisLabelVisibility dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisLabelVisibilityProperty = DependencyPropertyUtilities.Register("ValueAxisLabelVisibility", 
            typeof(Visibility), typeof(XamRadialBaseChart), Visibility.Visible, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Visibility)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisLabelVisibility = (Visibility)v;  }, "ValueAxisLabelVisibility");
            }));
        /// <summary>
        /// Identifies the ValueAxisMajorStroke dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisMajorStrokeProperty = DependencyPropertyUtilities.Register("ValueAxisMajorStroke", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisMajorStroke = (Brush)v;  }, "ValueAxisMajorStroke");
            }));
        /// <summary>
        /// Identifies the ValueAxisMajorStrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisMajorStrokeThicknessProperty = DependencyPropertyUtilities.Register("ValueAxisMajorStrokeThickness", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisMajorStrokeThickness = (double)v;  }, "ValueAxisMajorStrokeThickness");
            }));
        /// <summary>
        /// Identifies the ValueAxisMinorStroke dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisMinorStrokeProperty = DependencyPropertyUtilities.Register("ValueAxisMinorStroke", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisMinorStroke = (Brush)v;  }, "ValueAxisMinorStroke");
            }));
        /// <summary>
        /// Identifies the ValueAxisMinorStrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisMinorStrokeThicknessProperty = DependencyPropertyUtilities.Register("ValueAxisMinorStrokeThickness", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisMinorStrokeThickness = (double)v;  }, "ValueAxisMinorStrokeThickness");
            }));
        /// <summary>
        /// Identifies the ValueAxisStrip dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisStripProperty = DependencyPropertyUtilities.Register("ValueAxisStrip", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisStrip = (Brush)v;  }, "ValueAxisStrip");
            }));
        /// <summary>
        /// Identifies the ValueAxisStroke dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisStrokeProperty = DependencyPropertyUtilities.Register("ValueAxisStroke", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisStroke = (Brush)v;  }, "ValueAxisStroke");
            }));
        /// <summary>
        /// Identifies the ValueAxisStrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisStrokeThicknessProperty = DependencyPropertyUtilities.Register("ValueAxisStrokeThickness", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisStrokeThickness = (double)v;  }, "ValueAxisStrokeThickness");
            }));
        /// <summary>
        /// Identifies the ValueAxisTickLength dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTickLengthProperty = DependencyPropertyUtilities.Register("ValueAxisTickLength", 
            typeof(double), typeof(XamRadialBaseChart), 0d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTickLength = (double)v;  }, "ValueAxisTickLength");
            }));
        /// <summary>
        /// Identifies the ValueAxisTickStroke dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTickStrokeProperty = DependencyPropertyUtilities.Register("ValueAxisTickStroke", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTickStroke = (Brush)v;  }, "ValueAxisTickStroke");
            }));
        /// <summary>
        /// Identifies the ValueAxisTickStrokeThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTickStrokeThicknessProperty = DependencyPropertyUtilities.Register("ValueAxisTickStrokeThickness", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTickStrokeThickness = (double)v;  }, "ValueAxisTickStrokeThickness");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitle dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleProperty = DependencyPropertyUtilities.Register("ValueAxisTitle", 
            typeof(string), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (string)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitle = (string)v;  }, "ValueAxisTitle");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleAlignment dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleAlignmentProperty = DependencyPropertyUtilities.Register("ValueAxisTitleAlignment", 
            typeof(VerticalAlignment), typeof(XamRadialBaseChart), VerticalAlignment.Center, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (VerticalAlignment)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleAlignment = (VerticalAlignment)v;  }, "ValueAxisTitleAlignment");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleAngle dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleAngleProperty = DependencyPropertyUtilities.Register("ValueAxisTitleAngle", 
            typeof(double), typeof(XamRadialBaseChart), -90d, new PropertyChangedCallback((d, e) =>
            {
                // The value axis title is rotated -90 by default, while the angle axis title
                // defaults to 0.
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleAngle = (double)v;  }, "ValueAxisTitleAngle");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleFontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleFontFamilyProperty = DependencyPropertyUtilities.Register("ValueAxisTitleFontFamily", 
            typeof(FontFamily), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontFamily)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleFontFamily = (FontFamily)v;  }, "ValueAxisTitleFontFamily");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleFontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleFontSizeProperty = DependencyPropertyUtilities.Register("ValueAxisTitleFontSize", 
            typeof(double), typeof(XamRadialBaseChart), 0d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleFontSize = (double)v;  }, "ValueAxisTitleFontSize");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleFontStretch dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleFontStretchProperty = DependencyPropertyUtilities.Register("ValueAxisTitleFontStretch", 
            typeof(FontStretch), typeof(XamRadialBaseChart), new FontStretch(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontStretch)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleFontStretch = (FontStretch)v;  }, "ValueAxisTitleFontStretch");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleFontStyle dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleFontStyleProperty = DependencyPropertyUtilities.Register("ValueAxisTitleFontStyle", 
            typeof(FontStyle), typeof(XamRadialBaseChart), new FontStyle(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontStyle)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleFontStyle = (FontStyle)v;  }, "ValueAxisTitleFontStyle");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleFontWeight dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleFontWeightProperty = DependencyPropertyUtilities.Register("ValueAxisTitleFontWeight", 
            typeof(FontWeight), typeof(XamRadialBaseChart), new FontWeight(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (FontWeight)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleFontWeight = (FontWeight)v;  }, "ValueAxisTitleFontWeight");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleForeground dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleForegroundProperty = DependencyPropertyUtilities.Register("ValueAxisTitleForeground", 
            typeof(Brush), typeof(XamRadialBaseChart), null, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Brush)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleForeground = (Brush)v;  }, "ValueAxisTitleForeground");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleMargin dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleMarginProperty = DependencyPropertyUtilities.Register("ValueAxisTitleMargin", 
            typeof(Thickness), typeof(XamRadialBaseChart), new Thickness(), new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (Thickness)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleMargin = (Thickness)v;  }, "ValueAxisTitleMargin");
            }));
        /// <summary>
        /// Identifies the ValueAxisTitleOpacity dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueAxisTitleOpacityProperty = DependencyPropertyUtilities.Register("ValueAxisTitleOpacity", 
            typeof(double), typeof(XamRadialBaseChart), 1d, new PropertyChangedCallback((d, e) =>
            {
                XamDomainChart.SetInnerProperty<XamRadialBaseChart>((XamRadialBaseChart)d, (double)e.NewValue, (c, v) => 
                    { c.Implementation.ValueAxisTitleOpacity = (double)v;  }, "ValueAxisTitleOpacity");
            }));

		/// <summary>
		/// Points the default style lookup at this type, so the theme template keyed by
		/// XamRadialBaseChart applies unless a derived type overrides the key.
		/// </summary>
		static XamRadialBaseChart() 
		{
			// Runs once per AppDomain before any instance or static member is used.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamRadialBaseChart), new FrameworkPropertyMetadata(typeof(XamRadialBaseChart)));
		}
    }
    #endregion
    #endregion

    #region Constructor
	public abstract partial class XamRadialBaseChart
    {
        /// <summary>
        /// The engine must be a RadialBaseChart, because Implementation and every property callback
        /// cast to that type. The constructor is internal, so only types in this assembly can
        /// derive from this class.
        /// </summary>
        internal XamRadialBaseChart(RadialBaseChart impl)
            : base(impl)
        {
        }
    }
    #endregion
}
