using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Infragistics.Controls.Charts;
using Infragistics.Windows.Licensing;
using System.Windows.Threading;

using Infragistics.Controls.Charts.Util;

using System.Windows.Interop;
using Infragistics.Controls.Charts.DataAdapters;
using System.Runtime.CompilerServices;



namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// Widget used to display data in the form of slices of a pie.
	/// </summary>
	[System.Runtime.CompilerServices.WidgetDependencyPropertyAttribute]
	[System.Runtime.CompilerServices.WidgetAttribute()]
	[System.Runtime.CompilerServices.TSWidgetAttribute()]
	[System.Runtime.CompilerServices.WFWidgetAttribute("UltraDataPieBaseChart", IsLicensed = true)]
	[System.Runtime.CompilerServices.WidgetElementAttribute()]
	[System.Runtime.CompilerServices.XamWrapperWidgetAttribute("XamDataPieBaseChart")]
	[System.Runtime.CompilerServices.WpfWidgetAttribute("XamDataPieBaseChart")]
	[System.Runtime.CompilerServices.XamWrapperAttribute()]
	[System.Runtime.CompilerServices.XamWidgetAttribute("DataPieBaseChartView")]
	 abstract class DataPieBaseChart : RadialBaseChart
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of the <see cref="DataPieBaseChart"/> class.
		/// </summary>
		public DataPieBaseChart()
			: base()
		{
		}

		#endregion // Constructor

		#region Methods

		#region Public Methods

		#region ForEachRadialSeries

		/// <summary>
		/// Performs the specified action for each series in the <see cref="Series"/> collection.
		/// </summary>
		/// <param name="action">The action to perform on a <see cref="Series"/>.</param>
		protected virtual void ForEachRadialSeries(Action<RadialBase> action)
		{
			// This adapts the index-free action onto the indexed loop, so both overloads visit the
			// same series.
			this.ForEachRadialSeries((RadialBase series, int index) =>
			{
				action(series);
			});
		}

		/// <summary>
		/// Performs the specified action for each series in the <see cref="Series"/> collection.
		/// </summary>
		/// <param name="action">The action to perform on a <see cref="Series"/>.</param>
		protected virtual void ForEachRadialSeries(Action<RadialBase, int> action)
		{
			// With no inner chart yet, nothing is visited.
			if (this.DataChart == null)
				return;

			for (int i = 0; i < this.DataChart.Series.Count; i++)
			{
				Series series = this.DataChart.Series[i];

				// Only radial series are passed on; any others are skipped, but the index passed
				// along is still the position in the full series list.
				if (series.IsRadial)
				{
					action((RadialBase)series, i);
				}
			}
		}

		#endregion // ForEachRadialSeries

		#region ForEachPieSeries

		/// <summary>
		/// Performs the specified action for each series in the <see cref="Series"/> collection.
		/// </summary>
		/// <param name="action">The action to perform on a <see cref="Series"/>.</param>
		protected virtual void ForEachPieSeries([Unowned]Action<RadialPieSeries> action)
		{
			// This adapts the index-free action onto the indexed loop, so both overloads visit the
			// same series.
			this.ForEachPieSeries((RadialPieSeries series, int index) =>
			{
				action(series);
			});
		}

		/// <summary>
		/// Performs the specified action for each series in the <see cref="Series"/> collection.
		/// </summary>
		/// <param name="action">The action to perform on a <see cref="Series"/>.</param>
		protected virtual void ForEachPieSeries([Unowned]Action<RadialPieSeries, int> action)
		{
			if (this.DataChart == null)
				return;

			for (int i = 0; i < this.DataChart.Series.Count; i++)
			{
				Series series = this.DataChart.Series[i];

				// Every radial series is cast to RadialPieSeries, so the series collection is
				// expected to hold only pie series whenever it holds radial ones.
				if (series.IsRadial)
				{
					action((RadialPieSeries)series, i);
				}
			}
		}

		#endregion // ForEachPieSeries

		#endregion // Public Methods

		#region Internal Methods

		#region RepopulateSeriesFromDataAdapter

		/// <summary>
		/// Resets the <see cref="Series"/> using the <see cref="IDataAdapter"/>.
		/// </summary>
		protected override void RepopulateSeriesFromDataAdapter()
		{
			// The base repopulation runs first so that DataChart.Series holds the freshly built
			// series before the angle axis takes its items source and value path from the first of
			// them.
			base.RepopulateSeriesFromDataAdapter();

			if (this.LabelMemberPath != null)
			{
				string labelToSet = this.LabelMemberPath;

				// Bare member paths are wrapped in braces so the axis reads the label as a binding
				// to that member; a path that already starts with "{" is left as given. For
				// example, "Name" becomes "{Name}".
				if (labelToSet != null && !labelToSet.StartsWith("{"))
					labelToSet = "{" + labelToSet + "}";

				this.AngleAxis.Label = labelToSet;
			}
			else
			{
				// With no label member path, an explicit AngleAxisLabel wins over the label worked
				// out from the adapter's data series.
				this.AngleAxis.Label = this.AngleAxisLabel == null ?
					GetAngleAxisLabel(this.AngleAxis, this.DataAdapter.DataSeries) : this.AngleAxisLabel;
			}

			// The angle axis shares the first series' items source, so the categories on the axis
			// line up with the slices; with no series it is cleared to null.
			this.AngleAxis.ItemsSource = this.DataChart != null && this.DataChart.Series.Count > 0 ?
				this.DataChart.Series[0].ItemsSource : null;

			// An explicit ValueMemberPath wins; otherwise the axis follows the path the first pie
			// series resolved from the data, or null if the first series is not a pie series.
			if (this.ValueMemberPath != null)
				this.AngleAxis.ValueMemberPath = this.ValueMemberPath;
			else
				this.AngleAxis.ValueMemberPath = this.DataChart != null && this.DataChart.Series.Count > 0 && this.DataChart.Series[0] is RadialPieSeries ?
					(this.DataChart.Series[0] as RadialPieSeries).ValueMemberPath : null;
		}

		#endregion // RepopulateSeriesFromDataAdapter

		#region ResolveMarkerType

		/// <summary>
		/// Resolves the <see cref="Series"/> <see cref="MarkerType"/>.
		/// </summary>
		/// <param name="series">The series in use.</param>
		/// <param name="index">The index of the group.</param>
		/// <returns>The <see cref="MarkerType"/> to be used.</returns>
		protected override MarkerType ResolveMarkerType(Series series, int index)
		{
			// With no marker types configured, markers are hidden rather than resolved through the
			// base logic.
			if (this.MarkerTypes == null || this.MarkerTypes.Count == 0)
				return MarkerType.Hidden;

			MarkerType type = base.ResolveMarkerType(series, index);

			// A resolved None is mapped to Hidden, so this chart never returns None.
			if (type == MarkerType.None)
				return MarkerType.Hidden;

			return type;
		}

		#endregion // ResolveMarkerType

		#region RepopulateAxisBasedOn

		/// <summary>
		/// Populates the chart's axes from the given <see cref="DataSeries"/> collection.
		/// </summary>
		/// <param name="ds">The <see cref="DataSeries"/> collection to base the axes off of.</param>
		protected override void RepopulateAxisBasedOn(DataSeries ds)
		{
		}


		#endregion // RepopulateAxisBasedOn

		#region IsValid

		/// <summary>
		/// Determines whether a series is valid for autopopulation.
		/// </summary>
		/// <param name="ds">The <see cref="DataSeries"/> in question.</param>
		/// <returns>A value determining whether the series is valid.</returns>
		protected override bool IsValid(DataSeries ds)
		{
			if (false == base.IsValid(ds))
				return false;


			return true;
		}

		#endregion // IsValid

		#region ResetAxes

		/// <summary>
		/// Resets the axes
		/// </summary>
		protected override void ResetAxes()
		{
			// Only the logarithmic settings are applied here; the other value-axis settings are
			// pushed by InitializeValueAxis and OnPropertyUpdated.
			this.ValueAxis.IsLogarithmic = this.ValueAxisIsLogarithmic;
			this.ValueAxis.LogarithmBase = this.ValueAxisLogarithmBase;
		}

		#endregion // ResetAxes

		#endregion // Internal Methods

		#region Protected Methods

		#region AngleAxis_PropertyChanged

		/// <summary>
		/// Performs actions when the <see cref="AngleAxis"/> property raises the PropertyChanged event.
		/// </summary>
		/// <param name="sender">The <see cref="AngleAxis"/> that raised the event.</param>
		/// <param name="e">The event arguments associated with the event.</param>
		[Unowned]
		protected virtual void OnAngleAxisPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Property names from the axis are forwarded under the chart's own names, so bindings
			// to AngleAxisActualMinimum and AngleAxisActualMaximum refresh when the axis range is
			// recalculated.
			switch (e.PropertyName)
			{
				case "ActualMinimumValue":
					RaisePropertyChanged("AngleAxisActualMinimum");
					break;
				case "ActualMaximumValue":
					RaisePropertyChanged("AngleAxisActualMaximum");
					break;
			}
		}

		#endregion // AngleAxis_PropertyChanged

		#region ValueAxis_PropertyChanged

		/// <summary>
		/// Performs actions when the <see cref="ValueAxis"/> property raises the PropertyChanged event.
		/// </summary>
		/// <param name="sender">The <see cref="ValueAxis"/> that raised the event.</param>
		/// <param name="e">The event arguments associated with the event.</param>
		[Unowned]
		protected virtual void OnValueAxisPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// This forwards the value axis range changes, so ValueAxisActualMinimum and
			// ValueAxisActualMaximum, which read straight from the axis, raise change
			// notifications.
			switch (e.PropertyName)
			{
				case "ActualMinimumValue":
					RaisePropertyChanged("ValueAxisActualMinimum");
					break;
				case "ActualMaximumValue":
					RaisePropertyChanged("ValueAxisActualMaximum");
					break;
			}
		}

		#endregion // ValueAxis_PropertyChanged

		#endregion // Protected Methods

		#region Private Methods

		#region AngleAxis

		[DontObfuscate]
		internal ProportionalCategoryAngleAxis AngleAxis
		{
			get
			{
				return this._AngleAxis;
			}
			set
			{
				// The setter raises the update under XAxisPropertyName, whose value is
				// "AngleAxis", and only when the reference actually changes.
				ProportionalCategoryAngleAxis oldValue = this.AngleAxis;
				if (value != oldValue)
				{
					this._AngleAxis = value;

					this.OnPropertyUpdated(DataPieBaseChart.XAxisPropertyName, oldValue, this.AngleAxis);
				}
			}
		}

		#endregion // AngleAxis

		#region ValueAxis

		[DontObfuscate]
		internal NumericRadiusAxis ValueAxis
		{
			get
			{
				return this._ValueAxis;
			}
			set
			{
				// The update is raised only when a different axis instance is assigned.
				NumericRadiusAxis oldValue = this.ValueAxis;
				if (value != oldValue)
				{
					this._ValueAxis = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisPropertyName, oldValue, this.ValueAxis);
				}
			}
		}

		#endregion // ValueAxis

		#region SupportsMultipleSeries
		/// <summary>
		/// Determines whether more than one series can be created.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Boolean"/>
		/// Returns <b>false</b> if only the first <see cref="DataSeries"/> is supported to make a series.
		/// Returns <b>true</b> if multiple <see cref="DataSeries"/> may be bound to multiple <see cref="Series"/>.
		/// </value>
		/// <remarks>
		/// The <see cref="DataPieBaseChart"/> does not support multiple series.
		/// </remarks>
		protected virtual bool SupportsMultipleSeries
		{
			get
			{
				// False limits the chart to one series, built from the data series at index 0;
				// subclasses may override this to allow more.
				return false;
			}
		}
		#endregion

		#region CreateSeries

		/// <summary>
		/// Returns the <see cref="Series"/> to be added to the <see cref="DataChart"/>.
		/// </summary>
		/// <param name="ds">The <see cref="DataSeries"/> to be used to create the series.</param>
		/// <param name="resolvedSeries">The resolved <see cref="DataSeriesType"/> of the series.</param>
		/// <returns>The new <see cref="Series">series</see> to be added to the <see cref="DataChart">chart</see>.</returns>
		protected override Series CreateSeries(DataSeries ds, DataSeriesType resolvedSeries)
		{
			// A resolved type other than Pie leaves the series null, and null is returned so
			// nothing is added for that data series.
			Series series = null;

			switch (resolvedSeries)
			{
				case DataSeriesType.Pie:
					series = this.CreatePieSeries(ds, resolvedSeries);
					break;
			}

			// Unless a subclass enables multiple series, only the data series at index 0 becomes a
			// series. Any later one is still created but gets its axes cleared and is dropped, so
			// it keeps no tie to the shared axes.
			if (ds.Index > 0 && this.SupportsMultipleSeries == false)
			{
				if (series != null)
					series.ClearAxes();

				return null;
			}

			return series;
		}

		#endregion // CreateSeries

		#region InitializeSeries

		/// <summary>
		/// Performs any preparations required on the newly created object before rendering
		/// </summary>
		/// <param name="series">The series to initialize.</param>
		/// <param name="index">The index to assign the series.</param>
		protected override void InitializeSeries(Series series, int index)
		{
			base.InitializeSeries(series, index);

			// add annotations
			if (this.IsAnnotationLayer(series) && this.AnnotationLayerProxy.IsCalloutLayer(series) == true)
			{
				// A null brush is not pushed, which leaves the layer's own default colour in
				// place.
				if (this.LightSliceLabelColor != null)
					this.AnnotationLayerProxy.SetCalloutLightColor(series, this.LightSliceLabelColor);

				if (this.DarkSliceLabelColor != null)
					this.AnnotationLayerProxy.SetCalloutDarkColor(series, this.DarkSliceLabelColor);

				CalloutCollisionMode collisionMode = this.CalloutCollisionMode;

				// Any SliceLabelPositionMode other than Auto overrides the chart-wide
				// CalloutCollisionMode; Auto falls back to the chart-wide value.
				if (this.SliceLabelPositionMode != CalloutCollisionMode.Auto)
					collisionMode = this.SliceLabelPositionMode;

				this.AnnotationLayerProxy.SetCollisionMode(series, collisionMode);
			}
		}

		#endregion // InitializeSeries

		#region CreatePieSeries

		/// <summary>
		/// Creates a <see cref="RadialPieSeries"/>.
		/// </summary>
		/// <param name="ds">The <see cref="DataSeries"/> to create the series off of.</param>
		/// <param name="resolvedSeries">The resolved <see cref="DataSeriesType"/>.</param>
		/// <returns>A <see cref="RadialPieSeries"/>.</returns>
		private Series CreatePieSeries(DataSeries ds, DataSeriesType resolvedSeries)
		{
			RadialPieSeries series = null;

			if (resolvedSeries == DataSeriesType.Pie)
				series = new RadialPieSeries();
			else
				series = new RadialPieSeries();

			// An explicit ValueMemberPath overrides the member the data series picks for its
			// angle-label value intent.
			if (this.ValueMemberPath != null)
				series.ValueMemberPath = this.ValueMemberPath;
			else
				series.ValueMemberPath = ds.GetMemberPathFor(DataSeriesIntent.AngleLabelY);

			if (this.LegendLabelMemberPath != null)
				series.LegendLabelMemberPath = this.LegendLabelMemberPath;

			// Every pie series shares the chart's single angle and value axes, so axis settings
			// changed later reach all of them at once.
			series.AngleAxis = this.AngleAxis;
			series.ValueAxis = this.ValueAxis;

			// Item-wise colours give each slice its own brush instead of one brush for the whole
			// series.
			series.UseItemWiseColors = true;
			// Category-normalised values are turned on for every pie series this chart builds.
			series.UseCategoryNormalizedValues = true;

			// The label format settings are copied in at creation. After that, OnPropertyUpdated
			// pushes any change to the existing pie series, so the two places must handle the same
			// set of properties.
			series.ProportionalRadialLabelFormat = this.SliceLabelFormat;
			series.ProportionalRadialLabelFormatSpecifiers = this.SliceLabelFormatSpecifiers;

			series.OthersProportionalRadialLabelFormat = this.OthersSliceLabelFormat;
			series.OthersProportionalRadialLabelFormatSpecifiers = this.OthersSliceLabelFormatSpecifiers;

			series.LegendProportionalRadialLabelFormat = this.LegendSliceLabelFormat;
			series.LegendProportionalRadialLabelFormatSpecifiers = this.LegendSliceLabelFormatSpecifiers;

			series.OthersLegendProportionalRadialLabelFormat = this.LegendOthersSliceLabelFormat;
			series.OthersLegendProportionalRadialLabelFormatSpecifiers = this.LegendOthersSliceLabelFormatSpecifiers;

			series.AutoCalloutRadialLabelMode = this.SliceLabelContentMode;
			series.LegendRadialLabelMode = this.LegendSliceLabelContentMode;

			series.AutoCalloutLabelValueSeparator = this.SliceLabelContentSeparator;

			return series;
		}

		#endregion // CreatePieSeries

		#region GetAngleAxis

		/// <summary>
		/// Returns the Angle Axis.
		/// </summary>
		/// <returns>A new <see cref="ProportionalCategoryAngleAxis"/> representing the Angle axis.</returns>
		protected override Axis GetAngleAxis()
		{
			return this.AngleAxis;
		}

		#endregion // GetAngleAxis

		#region GetValueAxis

		/// <summary>
		/// Returns the Value Axis.
		/// </summary>
		/// <returns>A new <see cref="NumericRadiusAxis"/> representing the Value axis.</returns>
		protected override Axis GetValueAxis()
		{
			return this.ValueAxis;
		}

		#endregion // GetValueAxis

		#region CreateAxes

		/// <summary>
		/// Creates the axes.
		/// </summary>
		protected override void CreateAxes()
		{
			// The angle axis is created before the value axis and both exist before any series is
			// built, because CreatePieSeries attaches these same two instances to every pie series
			// it makes.
			this.AngleAxis = new ProportionalCategoryAngleAxis() { Name = "angleAxis" };
			this.AngleAxis.PropertyChanged += new PropertyChangedEventHandler(this.OnAngleAxisPropertyChanged);
			// A zero gap lets adjacent categories meet, so the slices fill the whole circle with
			// no space between them.
			this.AngleAxis.Gap = 0.0;

			this.ValueAxis = new NumericRadiusAxis() { Name = "valueAxis" };
			this.ValueAxis.PropertyChanged += new PropertyChangedEventHandler(this.OnValueAxisPropertyChanged);

			if (this.AngleAxis.LabelSettings == null)
				this.AngleAxis.LabelSettings = new AxisLabelSettings();

			if (this.ValueAxis.LabelSettings == null)
				this.ValueAxis.LabelSettings = new AxisLabelSettings();
		}

		#endregion // CreateAxes

		#region ApplyMarkers

		/// <summary>
		/// Applies the proper Marker.
		/// </summary>
		/// <param name="series">The series in use.</param>
		/// <param name="index">The index in use.</param>
		protected override void ApplyMarkers(Series series, int index)
		{
			// Series that are not radial are skipped, because only RadialBase carries the
			// MarkerType set here.
			RadialBase radialBase = series as RadialBase;

			if (radialBase != null)
				radialBase.MarkerType = this.ResolveMarkerType(series, index);
		}

		#endregion // ApplyMarkers

		#region InitializeValueAxis

		/// <summary>
		/// Intializes the Value Axis.
		/// </summary>
		/// <param name="valueAxis">An <see cref="Axis"/>.</param>
		protected override void InitializeValueAxis(Axis valueAxis)
		{
			base.InitializeValueAxis(valueAxis);

			((NumericRadiusAxis)valueAxis).AbbreviateLargeNumbers = this.ValueAxisAbbreviateLargeNumbers;
			((NumericRadiusAxis)valueAxis).FavorLabellingScaleEnd = this.ValueAxisFavorLabellingScaleEnd;
			((NumericRadiusAxis)valueAxis).InnerRadiusExtentScale = this.InnerExtent;

			// A NaN RadiusExtent means the extent was not set, and the radius scale then falls
			// back to 0.65.
			if (double.IsNaN(this.RadiusExtent) == false)
				((NumericRadiusAxis)valueAxis).RadiusExtentScale = this.RadiusExtent;
			else
				((NumericRadiusAxis)valueAxis).RadiusExtentScale = 0.65;
		}

		#endregion // InitializeValueAxis

		#region InitializeAngleAxis

		/// <summary>
		/// Intializes the Angle Axis.
		/// </summary>
		/// <param name="angleAxis">An <see cref="Axis"/>.</param>
		protected override void InitializeAngleAxis(Axis angleAxis)
		{
			base.InitializeAngleAxis(angleAxis);

			((ProportionalCategoryAngleAxis)angleAxis).OthersCategoryText = this.OthersCategoryText;
			((ProportionalCategoryAngleAxis)angleAxis).OthersCategoryType = this.OthersCategoryType;
			((ProportionalCategoryAngleAxis)angleAxis).OthersCategoryThreshold = this.OthersCategoryThreshold;

			// When StartAngle is NaN the offset is left untouched here, while OnPropertyUpdated
			// resets it to 0.0 in that case.
			if (double.IsNaN(this.StartAngle) == false )  
				( (ProportionalCategoryAngleAxis)angleAxis ).StartAngleOffset = this.StartAngle;

			// Only the two explicit directions set IsInverted here; any other value leaves the
			// axis as the base initialisation left it.
			switch (this.SweepDirection)
			{
				case PieChartSweepDirection.Clockwise:
					((ProportionalCategoryAngleAxis)angleAxis).IsInverted = false;
					break;
				case PieChartSweepDirection.CounterClockwise:
					((ProportionalCategoryAngleAxis)angleAxis).IsInverted = true;
					break;
			}
		}

		#endregion // InitializeAngleAxis

		#region OnPropertyUpdated
		/// <summary>
		/// Called when just after a dependency property has been updated.
		/// </summary>
		/// <param name="propertyName">Name of the property that was updated.</param>
		/// <param name="oldValue">Old value of dependency property.</param>
		/// <param name="newValue">New value of dependency property.</param>
		protected override void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			// The base handler runs first, so any shared handling of the property is done before
			// the pie-specific updates below.
			base.OnPropertyUpdated(propertyName, oldValue, newValue);

			switch (propertyName)
			{
				// An explicit position mode is pushed straight to every callout layer, Auto
				// included, unlike InitializeSeries, which treats Auto as "use
				// CalloutCollisionMode".
				case SliceLabelPositionModePropertyName:

					this.ForEachAnnotationLayer((Series s) =>
					{
						if (s.IsAnnotationCalloutLayer == true)
						{
							this.AnnotationLayerProxy.SetCollisionMode(s, this.SliceLabelPositionMode);
						}
					});

					break;
				case SliceLabelContentSeparatorPropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
						{
							s.AutoCalloutLabelValueSeparator = this.SliceLabelContentSeparator;
						});

					break;
				case SliceLabelContentModePropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
						{
							s.AutoCalloutRadialLabelMode = this.SliceLabelContentMode;
						});

					break;
				case LegendSliceLabelContentModePropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
						{
							s.LegendRadialLabelMode = this.LegendSliceLabelContentMode;
						});

					break;
				case SliceLabelFormatPropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
						{
							s.ProportionalRadialLabelFormat = this.SliceLabelFormat;
						});

					break;
				case SliceLabelFormatSpecifiersPropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
						{
							s.ProportionalRadialLabelFormatSpecifiers = this.SliceLabelFormatSpecifiers;
						});

					break;
				case OthersSliceLabelFormatPropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
						{
							s.OthersProportionalRadialLabelFormat = this.OthersSliceLabelFormat;
						});

					break;
				case OthersSliceLabelFormatSpecifiersPropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
						{
							s.OthersProportionalRadialLabelFormatSpecifiers = this.OthersSliceLabelFormatSpecifiers;
						});
					break;
				case LegendSliceLabelFormatPropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
					{
						s.LegendProportionalRadialLabelFormat = this.LegendSliceLabelFormat;
					});

					break;
				case LegendSliceLabelFormatSpecifiersPropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
					{
						s.LegendProportionalRadialLabelFormatSpecifiers = this.LegendSliceLabelFormatSpecifiers;
					});
					break;
				case LegendOthersSliceLabelFormatPropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
					{
						s.OthersLegendProportionalRadialLabelFormat = this.LegendOthersSliceLabelFormat;
					});

					break;
				case LegendOthersSliceLabelFormatSpecifiersPropertyName:

					this.ForEachPieSeries((RadialPieSeries s) =>
					{
						s.OthersLegendProportionalRadialLabelFormatSpecifiers = this.LegendOthersSliceLabelFormatSpecifiers;
					});
					break;
				case SweepDirectionPropertyName:

					// The angle and value axes exist only after CreateAxes, so property changes
					// made before that are skipped here and are picked up when the axes are
					// initialised.
					if (this.AngleAxis == null)
						break;

					switch (this.SweepDirection)
					{
						case PieChartSweepDirection.Clockwise:
							this.AngleAxis.IsInverted = false;
							break;
						case PieChartSweepDirection.CounterClockwise:
							this.AngleAxis.IsInverted = true;
							break;
						// Any direction other than the two explicit ones falls back to the
						// AngleAxisInverted setting.
						default:
							this.AngleAxis.IsInverted = this.AngleAxisInverted;
							break;
					}

					break;
				case StartAnglePropertyName:

					if (this.AngleAxis == null)
						break;

					// A NaN start angle resets the offset to 0.0 rather than leaving the previous
					// offset in place.
					this.AngleAxis.StartAngleOffset = (double.IsNaN(this.StartAngle)) ? 0.0 : this.StartAngle;
					break;
				case RadiusExtentPropertyName:

					if (this.ValueAxis == null)
						break;

					// A NaN extent restores the 0.65 default that InitializeValueAxis also uses.
					this.ValueAxis.RadiusExtentScale = (double.IsNaN(this.RadiusExtent)) ? 0.65 : this.RadiusExtent;
					break;
				case OthersCategoryTextPropertyName:
					if (this.AngleAxis == null)
						break;

					this.AngleAxis.OthersCategoryText = this.OthersCategoryText;
					break;
				case OthersCategoryTypePropertyName:
					if (this.AngleAxis == null)
						break;

					this.AngleAxis.OthersCategoryType = this.OthersCategoryType;
					break;
				case OthersCategoryThresholdPropertyName:
					if (this.AngleAxis == null)
						break;

					this.AngleAxis.OthersCategoryThreshold = this.OthersCategoryThreshold;
					break;
				case InnerExtentPropertyName:

					if (this.ValueAxis == null)
						break;

					this.ValueAxis.InnerRadiusExtentScale = this.InnerExtent;

					break;
				case LightSliceLabelColorPropertyName:

					// Colours are applied to every series that is a callout annotation layer; a
					// null brush is passed through as well, unlike during initialisation.
					this.ForAllSeries(delegate(Series s)
					{
						if (s.IsAnnotationCalloutLayer == true)
						{
							this.AnnotationLayerProxy.SetCalloutLightColor(s, this.LightSliceLabelColor);
						}
					});
					break;
				case DarkSliceLabelColorPropertyName:

					this.ForAllSeries(delegate(Series s)
					{
						if (s.IsAnnotationCalloutLayer == true)
						{
							this.AnnotationLayerProxy.SetCalloutDarkColor(s, this.DarkSliceLabelColor);
						}
					});
					break;
				case ValueMemberPathPropertyName:

					// Setting a path updates every anchored radial series and the angle axis in
					// place. Clearing it queues a full refresh instead, so the path is worked out
					// again from the data adapter.
					if (newValue != null)
					{
						this.ForEachDataSeries(delegate(Series s)
						{
							if (s is AnchoredRadialSeries)
								(s as AnchoredRadialSeries).ValueMemberPath = this.ValueMemberPath;
						});

						this.AngleAxis.ValueMemberPath = this.ValueMemberPath;
					}
					else
						this.QueueRefresh();

					break;
				case LabelMemberPathPropertyName:

					// Clearing the label path queues a refresh, so RepopulateSeriesFromDataAdapter
					// works out the label again from AngleAxisLabel or from the data.
					if (newValue != null)
					{
						string labelToSet = this.LabelMemberPath;

						// This wrapping matches the one in RepopulateSeriesFromDataAdapter, so a
						// label path gives the same axis label whether it is set before or after
						// the series are built.
						if (labelToSet != null && !labelToSet.StartsWith("{"))
							labelToSet = "{" + labelToSet + "}";

						this.AngleAxis.Label = labelToSet;
					}
					else
						this.QueueRefresh();

					break;
				case AngleAxisIntervalPropertyName:

					this.AngleAxis.Interval = this.AngleAxisInterval;
					break;
				case ValueAxisIntervalPropertyName:

					this.ValueAxis.Interval = this.ValueAxisInterval;
					break;
				case ValueAxisFavorLabellingScaleEndPropertyName:

					this.ValueAxis.FavorLabellingScaleEnd = this.ValueAxisFavorLabellingScaleEnd;
					break;
				case ValueAxisAutoRangeBufferModePropertyName:

					this.ValueAxis.AutoRangeBufferMode = this.ValueAxisAutoRangeBufferMode;
					break;
				case AngleAxisMinorIntervalPropertyName:

					this.AngleAxis.MinorInterval = this.AngleAxisMinorInterval;
					break;
				case ValueAxisMinorIntervalPropertyName:

					this.ValueAxis.MinorInterval = this.ValueAxisMinorInterval;
					break;
				case ValueAxisIsLogarithmicPropertyName:

					this.ValueAxis.IsLogarithmic = this.ValueAxisIsLogarithmic;
					break;
				case ValueAxisLogarithmBasePropertyName:

					this.ValueAxis.LogarithmBase = this.ValueAxisLogarithmBase;
					break;
				case ValueAxisMinimumValuePropertyName:

					this.ValueAxis.MinimumValue = this.ValueAxisMinimumValue;
					break;
				case ValueAxisMaximumValuePropertyName:

					this.ValueAxis.MaximumValue = this.ValueAxisMaximumValue;
					break;
				case MarkerCollisionPropertyName:

					// A marker collision change re-runs marker resolution for each data series,
					// using its index.
					this.ForEachDataSeries((series, i) => this.ApplyMarkers(series, i));
					break;
				case ValueAxisAbbreviateLargeNumbersPropertyName:
					// OnValueAxis applies the change through the base helper; the cast assumes the
					// value axis is a NumericRadiusAxis.
					this.OnValueAxis((axis) => ((NumericRadiusAxis)axis).AbbreviateLargeNumbers = this.ValueAxisAbbreviateLargeNumbers);
					break;
				default:
					break;
			}
		}

		#endregion // OnPropertyUpdated

		#endregion // Private Methods

		#endregion // Methods

		#region Properties

		#region Public Properties

		#region SliceLabelFormat

		/// <summary>
		/// Gets or sets the format used to display the slice value labels.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.String"/>
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("null")]		
		 public string SliceLabelFormat
		{
			get
			{
				return this._SliceLabelFormat;
			}
			set
			{
				string oldValue = this.SliceLabelFormat;
				if (value != oldValue)
				{
					this._SliceLabelFormat = value;

					this.OnPropertyUpdated(DataPieBaseChart.SliceLabelFormatPropertyName, oldValue, this.SliceLabelFormat);
				}
			}
		}

		#endregion // SliceLabelFormat

		#region SliceLabelFormatSpecifiers

		/// <summary>
		/// Gets or sets the format specifiers used with the SliceLabelFormat format to calculate the final display format for the slice value.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Object"/>[]
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("null")]
		[System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute("FormatSpecifier")]		
		[System.Runtime.CompilerServices.JsonAPIMustSetInCodePlatformsAttribute("WebComponents;Blazor;React;WPF;Angular")]
		 public
		#pragma warning disable TS0012
		object
		#pragma warning restore TS0012
		[]
			SliceLabelFormatSpecifiers
		{
			get
			{
				return this._SliceLabelFormatSpecifiers;
			}
			set
			{
				#pragma warning disable TS0012
				object
				#pragma warning restore TS0012
				[] oldValue = this.SliceLabelFormatSpecifiers;
				if (value != oldValue)
				{
					this._SliceLabelFormatSpecifiers = value;

					this.OnPropertyUpdated(DataPieBaseChart.SliceLabelFormatSpecifiersPropertyName, oldValue, this.SliceLabelFormatSpecifiers);
				}
			}
		}

		#endregion // SliceLabelFormatSpecifiers

		#region LegendSliceLabelFormat

		/// <summary>
		/// Gets or sets the format used to display the legend item slice value labels.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.String"/>
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("null")]
		 public string LegendSliceLabelFormat
		{
			get
			{
				return this._LegendSliceLabelFormat;
			}
			set
			{
				string oldValue = this.LegendSliceLabelFormat;
				if (value != oldValue)
				{
					this._LegendSliceLabelFormat = value;

					this.OnPropertyUpdated(DataPieBaseChart.LegendSliceLabelFormatPropertyName, oldValue, this.LegendSliceLabelFormat);
				}
			}
		}

		#endregion // LegendSliceLabelFormat

		#region LegendSliceLabelFormatSpecifiers

		/// <summary>
		/// Gets or sets the format specifiers used with the LegendSliceLabelFormat format to calculate the final display format for the legend item slice value.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Object"/>[]
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("null")]
		[System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute("FormatSpecifier")]		
		[System.Runtime.CompilerServices.JsonAPIMustSetInCodePlatformsAttribute("WebComponents;Blazor;React;WPF;Angular")]
		 public
		#pragma warning disable TS0012
		object
		#pragma warning restore TS0012
		[]
			LegendSliceLabelFormatSpecifiers
		{
			get
			{
				return this._LegendSliceLabelFormatSpecifiers;
			}
			set
			{
				#pragma warning disable TS0012
				object
				#pragma warning restore TS0012
				[] oldValue = this.LegendSliceLabelFormatSpecifiers;
				if (value != oldValue)
				{
					this._LegendSliceLabelFormatSpecifiers = value;

					this.OnPropertyUpdated(DataPieBaseChart.LegendSliceLabelFormatSpecifiersPropertyName, oldValue, this.LegendSliceLabelFormatSpecifiers);
				}
			}
		}

		#endregion // LegendSliceLabelFormatSpecifiers

		#region OthersSliceLabelFormat

		/// <summary>
		/// Gets or sets the format used to display the Others slice value labels.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.String"/>
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("null")]
		 public string OthersSliceLabelFormat
		{
			get
			{
				return this._OthersSliceLabelFormat;
			}
			set
			{
				string oldValue = this.OthersSliceLabelFormat;
				if (value != oldValue)
				{
					this._OthersSliceLabelFormat = value;

					this.OnPropertyUpdated(DataPieBaseChart.OthersSliceLabelFormatPropertyName, oldValue, this.OthersSliceLabelFormat);
				}
			}
		}

		#endregion // OthersSliceLabelFormat

		#region OthersSliceLabelFormatSpecifiers

		/// <summary>
		/// Gets or sets the format specifiers used with the OthersSliceLabelFormat format to calculate the final display format for the Others slice value.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Object"/>[]
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("null")]
		[System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute("FormatSpecifier")]		
		[System.Runtime.CompilerServices.JsonAPIMustSetInCodePlatformsAttribute("WebComponents;Blazor;React;WPF;Angular")]
		 public
		#pragma warning disable TS0012
		object
		#pragma warning restore TS0012
		[]
			OthersSliceLabelFormatSpecifiers
		{
			get
			{
				return this._OthersSliceLabelFormatSpecifiers;
			}
			set
			{
				#pragma warning disable TS0012
				object
				#pragma warning restore TS0012
				[] oldValue = this.OthersSliceLabelFormatSpecifiers;
				if (value != oldValue)
				{
					this._OthersSliceLabelFormatSpecifiers = value;

					this.OnPropertyUpdated(DataPieBaseChart.OthersSliceLabelFormatSpecifiersPropertyName, oldValue, this.OthersSliceLabelFormatSpecifiers);
				}
			}
		}

		#endregion // OthersSliceLabelFormatSpecifiers

		#region LegendOthersSliceLabelFormat

		/// <summary>
		/// Gets or sets the format used to display the Others legend item slice value labels.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.String"/>
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("null")]
		 public string LegendOthersSliceLabelFormat
		{
			get
			{
				return this._LegendOthersSliceLabelFormat;
			}
			set
			{
				string oldValue = this.LegendOthersSliceLabelFormat;
				if (value != oldValue)
				{
					this._LegendOthersSliceLabelFormat = value;

					this.OnPropertyUpdated(DataPieBaseChart.LegendOthersSliceLabelFormatPropertyName, oldValue, this.LegendOthersSliceLabelFormat);
				}
			}
		}

		#endregion // LegendOthersSliceLabelFormat

		#region LegendOthersSliceLabelFormatSpecifiers

		/// <summary>
		/// Gets or sets the format specifiers used with the LegendOthersSliceLabelFormat format to calculate the final display format for the Others legend item slice value.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Object"/>[]
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("null")]
		[System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute("FormatSpecifier")]		
		[System.Runtime.CompilerServices.JsonAPIMustSetInCodePlatformsAttribute("WebComponents;Blazor;React;WPF;Angular")]
		 public
		#pragma warning disable TS0012
		object
		#pragma warning restore TS0012
		[]
			LegendOthersSliceLabelFormatSpecifiers
		{
			get
			{
				return this._LegendOthersSliceLabelFormatSpecifiers;
			}
			set
			{
				#pragma warning disable TS0012
				object
				#pragma warning restore TS0012
				[] oldValue = this.LegendOthersSliceLabelFormatSpecifiers;
				if (value != oldValue)
				{
					this._LegendOthersSliceLabelFormatSpecifiers = value;

					this.OnPropertyUpdated(DataPieBaseChart.LegendOthersSliceLabelFormatSpecifiersPropertyName, oldValue, this.LegendOthersSliceLabelFormatSpecifiers);
				}
			}
		}

		#endregion // LegendOthersSliceLabelFormatSpecifiers

		#region InnerExtent

		/// <summary>
		/// Gets or sets the inner extent of the pie series within the current chart (value between 0 and 1).
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// Indicates the size of the empty space within the radial series.
		/// </value>
		/// <remarks>
		/// <para class="body">
		/// The InnerExtent value is a percentage between 0 and 1 inclusively, where 1.0 fills the entire radius, and 
		/// 0.0 is just a single point in the middle (the center of the series). When greater than 0, the 
		/// series takes a donut appearance. This is a proportion of the outer radius of the series.
		/// </para>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(0.0)]		
		 public double InnerExtent
		{
			get
			{
				return this._InnerExtent;
			}
			set
			{
				double oldValue = this.InnerExtent;
				// The update fires only on a real change. InnerExtent is a proportion of the outer
				// radius from 0 to 1, and anything above 0 leaves a donut hole; for example, 0.5
				// leaves a hole half the radius wide.
				if (value != oldValue)
				{
					this._InnerExtent = value;

					this.OnPropertyUpdated(DataPieBaseChart.InnerExtentPropertyName, oldValue, this.InnerExtent);
				}
			}
		}

		#endregion // InnerExtent

		#region SweepDirection

		/// <summary>
		/// Gets or set the direction in which the slices are laid out, either clockwise or counter-clockwise.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="PieChartSweepDirection"/>
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("auto")]		
		 public PieChartSweepDirection SweepDirection
		{
			get
			{
				return this._SweepDirection;
			}
			set
			{
				PieChartSweepDirection oldValue = this.SweepDirection;
				if (value != oldValue)
				{
					this._SweepDirection = value;

					this.OnPropertyUpdated(DataPieBaseChart.SweepDirectionPropertyName, oldValue, this.SweepDirection);
				}
			}
		}

		#endregion // SweepDirection

		#region SliceLabelPositionMode

		/// <summary>
		/// Gets or sets the collision mode that determines the position and behavior of slice labels.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="CalloutCollisionMode"/>
		/// Indicates how slice labels should behave when labels collide.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("RadialOutsideEnd")]		
		 public CalloutCollisionMode SliceLabelPositionMode
		{
			get
			{
				return this._SliceLabelPositionMode;
			}
			set
			{
				CalloutCollisionMode oldValue = this.SliceLabelPositionMode;
				if (value != oldValue)
				{
					this._SliceLabelPositionMode = value;

					this.OnPropertyUpdated(DataPieBaseChart.SliceLabelPositionModePropertyName, oldValue, this.SliceLabelPositionMode);
				}
			}
		}

		#endregion // SliceLabelPositionMode

		#region LightSliceLabelColor

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> to use on annotations colors when the background is dark.
		/// </summary>
		/// <remarks>
		/// <para>The <see cref="LightSliceLabelColor"/> and <see cref="DarkSliceLabelColor"/> properties can be used 
		/// to resolve problems with annotation colors that need to be dark on a light background or light on a dark background. 
		/// By default, annotations are a single color without any triggers to change their appearance against certain backgrounds.</para>
		/// </remarks>
		public Brush LightSliceLabelColor
		{
			get
			{
				return this._LightSliceLabelColor;
			}
			set
			{
				Brush oldValue = this.LightSliceLabelColor;
				if (value != oldValue)
				{
					this._LightSliceLabelColor = value;

					this.OnPropertyUpdated(DataPieBaseChart.LightSliceLabelColorPropertyName, oldValue, this.LightSliceLabelColor);
				}
			}
		}

		#endregion // LightSliceLabelColor

		#region DarkSliceLabelColor

		/// <summary>
		/// Gets or sets the <see cref="Brush"/> to use on axis annotations when the background is light.
		/// </summary>
		/// <remarks>
		/// <para>The <see cref="LightSliceLabelColor"/> and <see cref="DarkSliceLabelColor"/> properties can be used 
		/// to resolve problems with annotation colors that need to be dark on a light background or light on a dark background. 
		/// By default, axis annotations are a single color without any triggers to change their appearance against certain backgrounds.</para>
		/// </remarks>
		public Brush DarkSliceLabelColor
		{
			get
			{
				return this._DarkSliceLabelColor;
			}
			set
			{
				Brush oldValue = this.DarkSliceLabelColor;
				if (value != oldValue)
				{
					this._DarkSliceLabelColor = value;

					this.OnPropertyUpdated(DataPieBaseChart.DarkSliceLabelColorPropertyName, oldValue, this.DarkSliceLabelColor);
				}
			}
		}

		#endregion // DarkSliceLabelColor

		#region ValueMemberPath

		/// <summary>
		/// Gets or sets the name of member the segment value axis would use to bind to the itemssource.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.String"/>
		/// Indicates the the property path on the attached to data object to apply to the segment values.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute((string)null)]		
		 public string ValueMemberPath
		{
			get
			{
				return this._ValueMemberPath;
			}
			set
			{
				string oldValue = this.ValueMemberPath;
				if (value != oldValue)
				{
					this._ValueMemberPath = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueMemberPathPropertyName, oldValue, this.ValueMemberPath);
				}
			}
		}

		#endregion // ValueMemberPath

		#region LegendLabelMemberPath

		/// <summary>
		/// Gets or sets the name of the member to use to get the labels of the segment in the <see cref="XamLegend()">legend</see>.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.String"/>
		/// Indicates the name of the member to retrieve text from to use when displaying the labels of the segments 
		/// in the <see cref="XamLegend()"/>.
		/// </value>
		/// <remarks>
		/// <para class="body">
		/// If the LegendLabelMemberPath is set, the label of each segment displayed in the <see cref="XamLegend()"/> 
		/// will be retrieved from the data source via the member specified.
		/// </para>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute((string)null)]		
		 public string LegendLabelMemberPath
		{
			get
			{
				return this._LegendLabelMemberPath;
			}
			set
			{
				// Both the compare and the notification use the backing field; the notification
				// has no handler case here, so it only reaches the base handler and a new path
				// applies to series built later.
				string oldValue = this._LegendLabelMemberPath;
				if (value != oldValue)
				{
					this._LegendLabelMemberPath = value;

					this.OnPropertyUpdated(DataPieBaseChart.LegendLabelMemberPathPropertyName, oldValue, this._LegendLabelMemberPath);
				}
			}
		}

		#endregion // LegendLabelMemberPath

		#region OthersCategoryType

		/// <summary>
		/// Gets or sets the constraint type on when to use an 'other' slice.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="OthersCategoryType"/>
		/// Indicates the condition on the value that will determine which slices are grouped under the other slice.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("percent")]		
		 public OthersCategoryType OthersCategoryType
		{
			get
			{
				return this._OthersCategoryType;
			}
			set
			{
				OthersCategoryType oldValue = this.OthersCategoryType;
				if (value != oldValue)
				{
					this._OthersCategoryType = value;

					this.OnPropertyUpdated(DataPieBaseChart.OthersCategoryTypePropertyName, oldValue, this.OthersCategoryType);
				}
			}
		}

		#endregion // OthersCategoryType

		#region OthersCategoryThreshold

		/// <summary>
		/// Gets or sets the constraint value on when to use an 'other' slice.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// The value used as a constraint on which slices to group under the other slice. This is determined by the
		/// <see cref="DataPieBaseChart.OthersCategoryType"/> property.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(3.0)]		
		 public double OthersCategoryThreshold
		{
			get
			{
				return this._OthersCategoryThreshold;
			}
			set
			{
				double oldValue = this.OthersCategoryThreshold;
				if (value != oldValue)
				{
					this._OthersCategoryThreshold = value;

					this.OnPropertyUpdated(DataPieBaseChart.OthersCategoryThresholdPropertyName, oldValue, this.OthersCategoryThreshold);
				}
			}
		}

		#endregion // OthersCategoryThreshold

		#region OthersCategoryText

		/// <summary>
		/// Gets or sets the formatting to apply to the 'other' slice when in use.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.String"/>
		/// Indicates the catch-all slice text that will be used instead of the value. This is used when you turn
		/// on the <see cref="DataPieBaseChart.OthersCategoryType"/> of the chart.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute((string)null)]		
		 public string OthersCategoryText
		{
			get
			{
				return this._OthersCategoryText;
			}
			set
			{
				string oldValue = this.OthersCategoryText;
				if (value != oldValue)
				{
					this._OthersCategoryText = value;

					this.OnPropertyUpdated(DataPieBaseChart.OthersCategoryTextPropertyName, oldValue, this.OthersCategoryText);
				}
			}
		}

		#endregion // OthersCategoryText

		#region LabelMemberPath

		/// <summary>
		/// Gets or sets the name of the member to use to get the labels of the segment.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.String"/>
		/// Indicates the name of the member to retrieve text from to use when displaying the labels of the segments.
		/// </value>
		/// <remarks>
		/// <para class="body">
		/// If the LabelMemberPath is set, the label on each segment will be retrieved from the data source via the member specified.
		/// </para>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute((string)null)]		
		 public string LabelMemberPath
		{
			get
			{
				return this._LabelMemberPath;
			}
			set
			{
				string oldValue = this.LabelMemberPath;
				if (value != oldValue)
				{
					this._LabelMemberPath = value;

					this.OnPropertyUpdated(DataPieBaseChart.LabelMemberPathPropertyName, oldValue, this.LabelMemberPath);
				}
			}
		}

		#endregion // LabelMemberPath

		#region ValueAxisFavorLabellingScaleEnd

		/// <summary>
		/// Gets or sets whether to avoid labeling ends of the automatically calculated range.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Boolean"/>
		/// Returns <b>false</b> if the automatically calculated range ends can be labeled in addition to the interval labels.
		/// Returns <b>true</b> if the automatically calculated range ends are not labeled if the end delta does not coincide
		/// with the interval.
		/// </value>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This is mostly used to prevent the scale labels 0 and 1 from being displayed.</para>
		/// <para class="body">
		/// This property is valid if <see cref="DataPieBaseChart.ValueAxisMinimumValue"/> or <see cref="DataPieBaseChart.ValueAxisMaximumValue"/> are set either using code or Xaml.
		/// This allows the chart to use the value set in code. Otherwise it can override this.
		/// </para>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultBooleanAttribute(true)]		
		 public bool ValueAxisFavorLabellingScaleEnd
		{
			get
			{
				return this._ValueAxisFavorLabellingScaleEnd;
			}
			set
			{
				bool oldValue = this.ValueAxisFavorLabellingScaleEnd;
				if (value != oldValue)
				{
					this._ValueAxisFavorLabellingScaleEnd = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisFavorLabellingScaleEndPropertyName, oldValue, this.ValueAxisFavorLabellingScaleEnd);
				}
			}
		}

		#endregion // ValueAxisFavorLabellingScaleEnd

		#region ValueAxisAutoRangeBufferMode

		/// <summary>
		/// Gets or sets whether to include a buffer on the minimum value of the automatically calculated range for the chart's value axis.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="AxisRangeBufferMode"/>
		/// Indicates whether a buffer is applied to the value axis.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("auto")]		
		 public AxisRangeBufferMode ValueAxisAutoRangeBufferMode
		{
			get
			{
				return this._ValueAxisAutoRangeBufferMode;
			}
			set
			{
				AxisRangeBufferMode oldValue = this.ValueAxisAutoRangeBufferMode;
				if (value != oldValue)
				{
					this._ValueAxisAutoRangeBufferMode = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisAutoRangeBufferModePropertyName, oldValue, this.ValueAxisAutoRangeBufferMode);
				}
			}
		}

		#endregion // ValueAxisAutoRangeBufferMode

		#region AngleAxisInterval

		/// <summary>
		/// Gets or sets the interval value between the Angle Axis labels.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// Indicates the distance between each major division--i.e. labeled division--on the angle axis. Normally the chart will
		/// auto-calculate the distance between axis labels.
		/// </value>
		 public double AngleAxisInterval
		{
			get
			{
				return this._AngleAxisInterval;
			}
			set
			{
				double oldValue = this.AngleAxisInterval;
				if (value != oldValue)
				{
					this._AngleAxisInterval = value;

					this.OnPropertyUpdated(DataPieBaseChart.AngleAxisIntervalPropertyName, oldValue, this.AngleAxisInterval);
				}
			}
		}

		#endregion // AngleAxisInterval

		#region AngleAxisMinorInterval

		/// <summary>
		/// Gets or sets the interval between the minor labels on the AngleAxis.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// Indicates the distance between each minor division--i.e. unlabeled hash mark--on the angle axis. Normally the chart will
		/// auto-calculate the distance between axis labels.
		/// </value>
		 public double AngleAxisMinorInterval
		{
			get
			{
				return this._AngleAxisMinorInterval;
			}
			set
			{
				double oldValue = this.AngleAxisMinorInterval;
				if (value != oldValue)
				{
					this._AngleAxisMinorInterval = value;

					this.OnPropertyUpdated(DataPieBaseChart.AngleAxisMinorIntervalPropertyName, oldValue, this.AngleAxisMinorInterval);
				}
			}
		}

		#endregion // AngleAxisMinorInterval

		#region ValueAxisInterval

		/// <summary>
		/// Gets or sets the interval value between the Value Axis labels.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// Indicates the known distance between axis labels on the value axis. If specified, the 
		/// chart will not auto-calculate the axis label gaps.
		/// </value>
		 public double ValueAxisInterval
		{
			get
			{
				return this._ValueAxisInterval;
			}
			set
			{
				double oldValue = this.ValueAxisInterval;
				if (value != oldValue)
				{
					this._ValueAxisInterval = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisIntervalPropertyName, oldValue, this.ValueAxisInterval);
				}
			}
		}

		#endregion // ValueAxisInterval

		#region ValueAxisIsLogarithmic

		/// <summary>
		/// Gets or sets whether the Value Axis is a logarithmic scale.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Boolean"/>
		/// Indicates whether the value axis should be displayed with logarithmic divisions. By default
		/// all chart axes are display with a linear divisions.
		/// </value>
		 public bool ValueAxisIsLogarithmic
		{
			get
			{
				return this._ValueAxisIsLogarithmic;
			}
			set
			{
				bool oldValue = this.ValueAxisIsLogarithmic;
				if (value != oldValue)
				{
					this._ValueAxisIsLogarithmic = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisIsLogarithmicPropertyName, oldValue, this.ValueAxisIsLogarithmic);
				}
			}
		}

		#endregion // ValueAxisIsLogarithmic

		#region ValueAxisLogarithmBase

		/// <summary>
		/// Gets or sets the logarithm base for the ValueAxis when ValueAxisIsLogarithmic is set to <b>true</b>.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Int32"/>
		/// Indicates the base of the logarithm to use in a logarithmic value axis. Values less than 2 or undefined will be 
		/// resolved to 10.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(10.0)]		
		 public int ValueAxisLogarithmBase
		{
			get
			{
				return this._ValueAxisLogarithmBase;
			}
			set
			{
				int oldValue = this.ValueAxisLogarithmBase;
				if (value != oldValue)
				{
					this._ValueAxisLogarithmBase = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisLogarithmBasePropertyName, oldValue, this.ValueAxisLogarithmBase);
				}
			}
		}

		#endregion // ValueAxisLogarithmBase

		#region ValueAxisMinimumValue

		/// <summary>
		/// Gets or sets the value to use as the minimum for the Value Axis scale.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// Indicates the minimum numeric range on the value axis.
		/// </value>
		/// <remarks>
		/// <para class="body">
		/// The minimum and maximum values allow the chart to determine the scale of the axis as well as
		/// step size. If there is no data for the axis (empty chart), the chart will look for the data range. If
		/// that range is not set then it will use the ValueAxisMinimumValue and ValueAxisMaximumValue as the chart's range.
		/// These are auto-calculated if NaN (not defined).
		/// </para>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(double.NaN)]		
		 public double ValueAxisMinimumValue
		{
			get
			{
				return this._ValueAxisMinimumValue;
			}
			set
			{
				double oldValue = this.ValueAxisMinimumValue;
				if (value != oldValue)
				{
					this._ValueAxisMinimumValue = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisMinimumValuePropertyName, oldValue, this.ValueAxisMinimumValue);
				}
			}
		}

		#endregion // ValueAxisMinimumValue

		#region ValueAxisMaximumValue

		/// <summary>
		/// Gets or sets the value to use as the maximum for the Value Axis scale.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// Indicates the maximum numeric range on the value axis.
		/// </value>
		/// <remarks>
		/// <para class="body">
		/// The minimum and maximum values allow the chart to determine the scale of the axis as well as
		/// step size. If there is no data for the axis (empty chart), the chart will look for the data range. If
		/// that range is not set then it will use the ValueAxisMinimumValue and ValueAxisMaximumValue as the chart's range.
		/// These are auto-calculated if NaN (not defined).
		/// </para>
		/// </remarks>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(double.NaN)]		
		 public double ValueAxisMaximumValue
		{
			get
			{
				return this._ValueAxisMaximumValue;
			}
			set
			{
				double oldValue = this.ValueAxisMaximumValue;
				if (value != oldValue)
				{
					this._ValueAxisMaximumValue = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisMaximumValuePropertyName, oldValue, this.ValueAxisMaximumValue);
				}
			}
		}

		#endregion // ValueAxisMaximumValue

		#region ValueAxisMinorInterval

		/// <summary>
		/// Gets or sets the interval between the minor labels on the Value Axis.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// Indicates the distance between each minor division--i.e. unlabeled hash mark--on the value axis. Normally the chart will
		/// auto-calculate the distance between axis hash marks.
		/// </value>
		 public double ValueAxisMinorInterval
		{
			get
			{
				return this._ValueAxisMinorInterval;
			}
			set
			{
				double oldValue = this.ValueAxisMinorInterval;
				if (value != oldValue)
				{
					this._ValueAxisMinorInterval = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisMinorIntervalPropertyName, oldValue, this.ValueAxisMinorInterval);
				}
			}
		}

		#endregion // ValueAxisMinorInterval

		#region ValueAxisActualMinimum

		/// <summary>
		/// Gets the calculated minimum for the value axis given the auto range.
		/// </summary>
		/// <value>The actual minimum value of the chart's value axis.</value>
		public double ValueAxisActualMinimum
		{
			get
			{
				// This reads the value axis directly, so it is only meaningful after CreateAxes
				// has run.
				return this.ValueAxis.ActualMinimumValue;
			}
		}

		#endregion // ValueAxisActualMinimum

		#region ValueAxisActualMaximum

		/// <summary>
		/// Gets the calculated maximum for the value axis given the auto range.
		/// </summary>
		/// <value>The actual maximum value of the chart's value axis.</value>
		public double ValueAxisActualMaximum
		{
			get
			{
				// This reads the value axis directly, so it is only meaningful after CreateAxes
				// has run.
				return this.ValueAxis.ActualMaximumValue;
			}
		}

		#endregion // ValueAxisActualMaximum

		#region RadiusExtent

		/// <summary>
		/// Gets or sets the value to use divide the visible portion of the Value Axis diameter.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// Indicates the modifier for the area that will be be drawn from the center of the Pie-outward. 
		/// Resolves against the overall radius(size) if the series.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(double.NaN)]		
		 public double RadiusExtent
		{
			get
			{
				return this._RadiusExtent;
			}
			set
			{
				double oldValue = this.RadiusExtent;
				// Because NaN never equals itself, assigning NaN again still counts as a change
				// and raises the update again.
				if (value != oldValue)
				{
					this._RadiusExtent = value;

					this.OnPropertyUpdated(DataPieBaseChart.RadiusExtentPropertyName, oldValue, this.RadiusExtent);
				}
			}
		}

		#endregion // RadiusExtent

		#region StartAngle

		/// <summary>
		/// Gets or sets the angle in degrees at which to start the series of slices.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Double"/>
		/// Indicates the angle to offset the start of the pie in degrees.  
		/// </value>
		 [System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(double.NaN)]
		public double StartAngle
		{
			get
			{
				return this._StartAngle;
			}
			set
			{
				double oldValue = this.StartAngle;
				// Because NaN never equals itself, assigning NaN again still counts as a change
				// and raises the update again.
				if (value != oldValue)
				{
					this._StartAngle = value;

					this.OnPropertyUpdated(DataPieBaseChart.StartAnglePropertyName, oldValue, this.StartAngle);
				}
			}
		}

		#endregion // StartAngle

		#region SliceLabelContentSeparator

		/// <summary>
		/// Gets or sets the string to used to separate various content pieces inside slice labels when <see cref="DataPieBaseChart.SliceLabelFormat"/> is set.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.String"/>
		/// Indicates a string to use as a separator between different labels.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute(" - ")]		
		 public string SliceLabelContentSeparator
		{
			get
			{
				return this._SliceLabelContentSeparator;
			}
			set
			{
				string oldValue = this.SliceLabelContentSeparator;
				if (value != oldValue)
				{
					this._SliceLabelContentSeparator = value;

					this.OnPropertyUpdated(DataPieBaseChart.SliceLabelContentSeparatorPropertyName, oldValue, this.SliceLabelContentSeparator);
				}
			}
		}

		#endregion // SliceLabelContentSeparator

		#region SliceLabelContentMode

		/// <summary>
		/// Gets or sets what RadialLabelMode should be used for slice labels when no (and only then) <see cref="DataPieBaseChart.SliceLabelFormat"/> is set.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="RadialLabelMode"/>
		/// Indicates the radial label type to use when rendering slices labels only (legend not included). Defaults to 
		/// <see cref="RadialLabelMode.Auto"/> to use the default mode for the <see cref="DataPieBaseChart"/> type.
		/// </value>
		/// <seealso cref="DataPieBaseChart.LegendSliceLabelContentMode"/>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("auto")]		
		 public RadialLabelMode SliceLabelContentMode
		{
			get
			{
				return this._SliceLabelContentMode;
			}
			set
			{
				RadialLabelMode oldValue = this.SliceLabelContentMode;
				if (value != oldValue)
				{
					this._SliceLabelContentMode = value;

					this.OnPropertyUpdated(DataPieBaseChart.SliceLabelContentModePropertyName, oldValue, this.SliceLabelContentMode);
				}
			}
		}

		#endregion // SliceLabelContentMode

		#region LegendSliceLabelContentMode

		/// <summary>
		/// Gets or sets what <see cref="RadialLabelMode"/> should be used for slice labels when displayed in the legend item.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="RadialLabelMode"/>
		/// Indicates the radial label type to use when rendering labels in the legend.
		/// </value>
		/// <seealso cref="DataPieBaseChart.SliceLabelContentMode"/>
		[System.Runtime.CompilerServices.WidgetDefaultStringAttribute("auto")]		
		 public RadialLabelMode LegendSliceLabelContentMode
		{
			get
			{
				return this._LegendSliceLabelContentMode;
			}
			set
			{
				RadialLabelMode oldValue = this.LegendSliceLabelContentMode;
				if (value != oldValue)
				{
					this._LegendSliceLabelContentMode = value;

					this.OnPropertyUpdated(DataPieBaseChart.LegendSliceLabelContentModePropertyName, oldValue, this.LegendSliceLabelContentMode);
				}
			}
		}

		#endregion // LegendSliceLabelContentMode

		#region AngleAxisFavorLabellingScaleEnd

		/// <summary>
		/// Gets or sets whether to avoid labeling ends of the automatically calculated range for the AngleAxis.
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Boolean"/>
		/// Returns <b>false</b> if the automatically calculated range ends can be labeled in addition to the interval labels.
		/// Returns <b>true</b> if the automatically calculated range ends are not labeled if the end delta does not coincide
		/// with the interval.
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultBooleanAttribute(true)]		
		 public bool AngleAxisFavorLabellingScaleEnd
		{
			get
			{
				return this._AngleAxisFavorLabellingScaleEnd;
			}
			set
			{
				bool oldValue = this.AngleAxisFavorLabellingScaleEnd;
				if (value != oldValue)
				{
					this._AngleAxisFavorLabellingScaleEnd = value;

					this.OnPropertyUpdated(DataPieBaseChart.AngleAxisFavorLabellingScaleEndPropertyName, oldValue, this.AngleAxisFavorLabellingScaleEnd);
				}
			}
		}

		#endregion // AngleAxisFavorLabellingScaleEnd

		#region ValueAxisAbbreviateLargeNumbers

		/// <summary>
		/// Gets or sets whether numeric axis labels should display like "1.5K" instead of "1,500"
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="System.Boolean"/>
		/// Returns <b>true</b> if the axis should apply a SI counting suffix (K, M, B) to numeric axis labels that are too large.
		/// Returns <b>false</b> if the axis should the labels with comma grouping
		/// </value>
		[System.Runtime.CompilerServices.WidgetDefaultBooleanAttribute(true)]		
		 public bool ValueAxisAbbreviateLargeNumbers
		{
			get
			{
				return this._ValueAxisAbbreviateLargeNumbers;
			}
			set
			{
				bool oldValue = this.ValueAxisAbbreviateLargeNumbers;
				if (value != oldValue)
				{
					this._ValueAxisAbbreviateLargeNumbers = value;

					this.OnPropertyUpdated(DataPieBaseChart.ValueAxisAbbreviateLargeNumbersPropertyName, oldValue, this.ValueAxisAbbreviateLargeNumbers);
				}
			}
		}

		#endregion // ValueAxisAbbreviateLargeNumbers

		#region MarkerCollision

		/// <summary>
		/// Gets or sets how markers will deal with collision. 
		/// </summary>
		/// <value>
		/// <em>Value type:</em> <see cref="CollisionAvoidanceType"/>
		/// Indicates how to handle collision detection for markers.
		/// </value>
		public CollisionAvoidanceType MarkerCollision
		{
			get
			{
				return this._MarkerCollision;
			}
			set
			{
				// Both the compare and the notification use the backing field; a change
				// re-resolves the markers of every data series.
				CollisionAvoidanceType oldValue = this._MarkerCollision;
				if (value != oldValue)
				{
					this._MarkerCollision = value;

					this.OnPropertyUpdated(DataPieBaseChart.MarkerCollisionPropertyName, oldValue, this._MarkerCollision);
				}
			}
		}

		#endregion // MarkerCollision

		#endregion // Public Properties

		#region Private Properties

		private const string XAxisPropertyName = "AngleAxis";

		[System.Runtime.CompilerServices.TSSuppressSynthesizedInitializerAttribute]
		private ProportionalCategoryAngleAxis _AngleAxis;

		private const string ValueAxisPropertyName = "ValueAxis";

		[System.Runtime.CompilerServices.TSSuppressSynthesizedInitializerAttribute]
		private NumericRadiusAxis _ValueAxis;

		private const string SliceLabelFormatPropertyName = "SliceLabelFormat";
		private string _SliceLabelFormat;

		private const string SliceLabelFormatSpecifiersPropertyName = "SliceLabelFormatSpecifiers";

		private
		#pragma warning disable TS0012
		object
		#pragma warning restore TS0012
		[]
			_SliceLabelFormatSpecifiers;

		private const string LegendSliceLabelFormatPropertyName = "LegendSliceLabelFormat";
		private string _LegendSliceLabelFormat;

		private const string LegendSliceLabelFormatSpecifiersPropertyName = "LegendSliceLabelFormatSpecifiers";

		private
		#pragma warning disable TS0012
		object
		#pragma warning restore TS0012
		[]
			_LegendSliceLabelFormatSpecifiers;

		private const string OthersSliceLabelFormatPropertyName = "OthersSliceLabelFormat";
		private string _OthersSliceLabelFormat;

		private const string OthersSliceLabelFormatSpecifiersPropertyName = "OthersSliceLabelFormatSpecifiers";

		private
		#pragma warning disable TS0012
		object
		#pragma warning restore TS0012
		[]
			_OthersSliceLabelFormatSpecifiers;

		private const string LegendOthersSliceLabelFormatPropertyName = "LegendOthersSliceLabelFormat";
		private string _LegendOthersSliceLabelFormat;

		private const string LegendOthersSliceLabelFormatSpecifiersPropertyName = "LegendOthersSliceLabelFormatSpecifiers";

		private
		#pragma warning disable TS0012
		object
		#pragma warning restore TS0012
		[]
			_LegendOthersSliceLabelFormatSpecifiers;

		private const string InnerExtentPropertyName = "InnerExtent";
		private double _InnerExtent;

		private const string SweepDirectionPropertyName = "SweepDirection";
		private PieChartSweepDirection _SweepDirection;

		private const string SliceLabelPositionModePropertyName = "SliceLabelPositionMode";
		/// <summary>
		/// The default RadialOutsideEnd is not Auto, so out of the box it overrides
		/// CalloutCollisionMode during series initialisation.
		/// </summary>
		private CalloutCollisionMode _SliceLabelPositionMode = CalloutCollisionMode.RadialOutsideEnd;

		private const string LightSliceLabelColorPropertyName = "LightSliceLabelColor";
		private Brush _LightSliceLabelColor;

		private const string DarkSliceLabelColorPropertyName = "DarkSliceLabelColor";
		private Brush _DarkSliceLabelColor;

		private const string ValueMemberPathPropertyName = "ValueMemberPath";
		private string _ValueMemberPath;

		private const string LegendLabelMemberPathPropertyName = "LegendLabelMemberPath";
		private string _LegendLabelMemberPath;

		private const string OthersCategoryTypePropertyName = "OthersCategoryType";

		private OthersCategoryType _OthersCategoryType = OthersCategoryType.Percent;

		private const string OthersCategoryThresholdPropertyName = "OthersCategoryThreshold";
		/// <summary>
		/// By default, with OthersCategoryType set to Percent, the threshold is 3.0.
		/// </summary>
		private double _OthersCategoryThreshold = 3.0;

		private const string OthersCategoryTextPropertyName = "OthersCategoryText";
		private string _OthersCategoryText;

		private const string LabelMemberPathPropertyName = "LabelMemberPath";
		private string _LabelMemberPath;

		private const string ValueAxisFavorLabellingScaleEndPropertyName = "ValueAxisFavorLabellingScaleEnd";
		private bool _ValueAxisFavorLabellingScaleEnd = true;

		private const string ValueAxisAutoRangeBufferModePropertyName = "ValueAxisAutoRangeBufferMode";
		private AxisRangeBufferMode _ValueAxisAutoRangeBufferMode;

		private const string AngleAxisIntervalPropertyName = "AngleAxisInterval";
		private double _AngleAxisInterval;

		private const string AngleAxisMinorIntervalPropertyName = "AngleAxisMinorInterval";
		private double _AngleAxisMinorInterval;

		private const string ValueAxisIntervalPropertyName = "ValueAxisInterval";
		private double _ValueAxisInterval;

		private const string ValueAxisIsLogarithmicPropertyName = "ValueAxisIsLogarithmic";
		private bool _ValueAxisIsLogarithmic;

		private const string ValueAxisLogarithmBasePropertyName = "ValueAxisLogarithmBase";
		/// <summary>
		/// The default base of 10 matches the value the documentation gives for bases below 2.
		/// </summary>
		private int _ValueAxisLogarithmBase = 10;

		private const string ValueAxisMinimumValuePropertyName = "ValueAxisMinimumValue";
		private double _ValueAxisMinimumValue = double.NaN;

		private const string ValueAxisMaximumValuePropertyName = "ValueAxisMaximumValue";
		private double _ValueAxisMaximumValue = double.NaN;

		private const string ValueAxisMinorIntervalPropertyName = "ValueAxisMinorInterval";
		private double _ValueAxisMinorInterval;

		private const string RadiusExtentPropertyName = "RadiusExtent";
		/// <summary>
		/// NaN marks the extent as unset; the axes then use 0.65.
		/// </summary>
		private double _RadiusExtent = double.NaN;

		private const string StartAnglePropertyName = "StartAngle";
		/// <summary>
		/// NaN marks the start angle as unset; the axis then keeps its own offset at
		/// initialisation, or gets 0.0 on a later change.
		/// </summary>
		private double _StartAngle = double.NaN;

		private const string SliceLabelContentSeparatorPropertyName = "SliceLabelContentSeparator";
		/// <summary>
		/// The default separator goes between the parts of a slice label, for example "Label - 25".
		/// </summary>
		private string _SliceLabelContentSeparator = " - ";

		private const string SliceLabelContentModePropertyName = "SliceLabelContentMode";
		private RadialLabelMode _SliceLabelContentMode;

		private const string LegendSliceLabelContentModePropertyName = "LegendSliceLabelContentMode";
		private RadialLabelMode _LegendSliceLabelContentMode;

		private const string AngleAxisFavorLabellingScaleEndPropertyName = "AngleAxisFavorLabellingScaleEnd";
		private bool _AngleAxisFavorLabellingScaleEnd = true;

		private const string ValueAxisAbbreviateLargeNumbersPropertyName = "ValueAxisAbbreviateLargeNumbers";
		private bool _ValueAxisAbbreviateLargeNumbers = true;

		/// <summary>
		/// Identifies the <see cref="MarkerCollision"/> dependency property.
		/// </summary>
		protected const string MarkerCollisionPropertyName = "MarkerCollision";
		private CollisionAvoidanceType _MarkerCollision;

		#endregion // Private Properties

		#endregion // Properties
	}
}
