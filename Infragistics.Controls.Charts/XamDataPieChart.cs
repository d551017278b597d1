/*
 * A WPF pie chart control whose four settings (chart type, whether the intro transition plays, the
 * transition mode and how its speed is computed) are kept in step with a DataPieChart
 * implementation object handed to the base class. Setting one of these dependency properties runs
 * its change callback, which writes the value into the implementation through
 * XamDomainChart.SetInnerProperty. Changes reported by the implementation come back through
 * OnImplementation_PropertyChanged, which copies the values onto the dependency properties and
 * then raises OnPropertyChanged for them. The static constructor sets up the type's default style
 * and theme registration.
 */
using Infragistics.Controls.Charts;
using Infragistics.UnitConverters;
using System.ComponentModel;
using System.Security;
using System.Windows;
namespace Infragistics.Controls.Charts
{
    /// <summary>
    /// Represents a data pie control.
    /// </summary>
    [System.Windows.Markup.ContentPropertyAttribute("Series")]
    public class XamDataPieChart : XamDataPieBaseChart
    {
        #region Initialization/Construction Methods

        static XamDataPieChart()
        {
            // Overriding the default style key makes WPF look up this type's own style and
            // template, not the one keyed to the base chart type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDataPieChart), new FrameworkPropertyMetadata(typeof(XamDataPieChart)));
            // Registers the control type with the theme manager so themes can style it; this runs
            // once per type, from the static constructor.
            Infragistics.Themes.ThemeManager.RegisterControl(typeof(XamDataPieChart));
        }

        /// <summary>
        /// Initializes a new <see cref="XamDataPieChart"/>.
        /// </summary>
        public XamDataPieChart()
            : this(new DataPieChart())
        {
        }

        /// <summary>
        /// Initializes a new <see cref="XamDataPieChart"/>.
        /// </summary>
        /// <param name="implementation"></param>
        internal XamDataPieChart(DataPieChart implementation)
            : base(implementation)
        {
        }
        #endregion //Initialization/Construction Methods

        #region Public Properties

        #region ChartType
        /// <summary>
        /// Identifies the <see cref="ChartType"/> dependency property.
        /// </summary>
        /// <value>The identifier for the <see cref="ChartType"/> dependency property.</value>
        public static readonly DependencyProperty ChartTypeProperty = Infragistics.DependencyPropertyUtilities.Register("ChartType",
            typeof(DataPieChartType), typeof(XamDataPieChart),
            DataPieChartType.Auto, (d, e) =>
            {
                // The callback receives the chart as a DependencyObject and casts it back. The
                // lambda assigns the new value to Implementation.ChartType, and the string names
                // the property for SetInnerProperty.
                XamDomainChart.SetInnerProperty((XamDataPieChart)d, e.NewValue, (c, v) => c.Implementation.ChartType = (DataPieChartType)v, "ChartType");
            }
        );

        /// <summary>
        /// Returns or sets the type of the pie chart.
        /// </summary>
        /// <value>A <see cref="DataPieChartType"/> value.</value>
        /// <seealso cref="ChartTypeProperty"/>
        [System.ComponentModel.BrowsableAttribute(true), System.ComponentModel.Category("Default")]
        public DataPieChartType ChartType
        {
            get
            {
                // Returns the effective value, so an unset property reads as the registered
                // default, DataPieChartType.Auto.
                return (DataPieChartType)this.GetValue(ChartTypeProperty);
            }
            set
            {
                // In WPF, the change callback registered above runs only when the effective value
                // actually changes. Assigning the current value again therefore never reaches the
                // implementation.
                this.SetValue(ChartTypeProperty, value);
            }
        }

        #endregion //ChartType

        //Implementation property for a strongly typed Implementation
        internal new DataPieChart Implementation { get { return (DataPieChart)this._implementation; } }

        #region IsTransitionInEnabled

        /// <summary>
        /// Identifies the <see cref="IsTransitionInEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTransitionInEnabledProperty = Infragistics.DependencyPropertyUtilities.Register("IsTransitionInEnabled",
            typeof(bool), typeof(XamDataPieChart),
            true, (d, e) =>
            {
                // Same forwarding pattern as ChartType: the boolean is cast and written to
                // Implementation.IsTransitionInEnabled. The registered default is true, so the
                // transition is on unless turned off.
                XamDomainChart.SetInnerProperty((XamDataPieChart)d, e.NewValue, (c, v) => c.Implementation.IsTransitionInEnabled = (bool)v, "IsTransitionInEnabled");
            }
        );

        /// <summary>
        /// Gets/sets whether the transition should play.
        /// </summary>
        /// <value>A boolean value. </value>
        /// <seealso cref="IsTransitionInEnabledProperty"/>
        [TypeConverter(typeof(Infragistics.BooleanConverter)), System.ComponentModel.BrowsableAttribute(true), System.ComponentModel.Category("Default")]
        public bool IsTransitionInEnabled
        {
            get
            {
                return (bool)this.GetValue(IsTransitionInEnabledProperty);
            }
            set
            {
                this.SetValue(IsTransitionInEnabledProperty, value);
            }
        }
        #endregion //IsTransitionInEnabled

        #region TransitionInMode

        /// <summary>
        /// Identifies the <see cref="TransitionInMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TransitionInModeProperty = Infragistics.DependencyPropertyUtilities.Register("TransitionInMode",
            typeof(CategoryTransitionInMode), typeof(XamDataPieChart),
            CategoryTransitionInMode.Auto, (d, e) =>
            {
                // Forwards the new CategoryTransitionInMode, whose registered default is Auto, to
                // the implementation's TransitionInMode.
                XamDomainChart.SetInnerProperty((XamDataPieChart)d, e.NewValue, (c, v) => c.Implementation.TransitionInMode = (CategoryTransitionInMode)v, "TransitionInMode");
            }
        );

        /// <summary>
        /// Gets/sets the choice, the x values is translated or reposition.
        /// </summary>
        /// <value>One of the <seealso cref="Infragistics.Controls.Charts.CategoryTransitionInMode"/> values.</value>
        /// <seealso cref="TransitionInModeProperty"/>
        [System.ComponentModel.BrowsableAttribute(true), System.ComponentModel.Category("Default")]
        public CategoryTransitionInMode TransitionInMode
        {
            get
            {
                return (CategoryTransitionInMode)this.GetValue(TransitionInModeProperty);
            }
            set
            {
                this.SetValue(TransitionInModeProperty, value);
            }
        }
        #endregion //TransitionInMode

        #region TransitionInSpeedType

        /// <summary>
        /// Identifies the <see cref="TransitionInSpeedType"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TransitionInSpeedTypeProperty = Infragistics.DependencyPropertyUtilities.Register("TransitionInSpeedType",
            typeof(TransitionInSpeedType), typeof(XamDataPieChart),
            TransitionInSpeedType.IndexScaled, (d, e) =>
            {
                // Forwards the new TransitionInSpeedType, whose registered default is IndexScaled,
                // to the implementation's TransitionInSpeedType.
                XamDomainChart.SetInnerProperty((XamDataPieChart)d, e.NewValue, (c, v) => c.Implementation.TransitionInSpeedType = (TransitionInSpeedType)v, "TransitionInSpeedType");
            }
        );

        /// <summary>
        /// Gets/sets how the speed of the transition is computed.
        /// </summary>
        /// <value>One of the <seealso cref="Infragistics.Controls.Charts.TransitionInSpeedType"/> values.</value>
        /// <seealso cref="TransitionInSpeedTypeProperty"/>
        [System.ComponentModel.BrowsableAttribute(true), System.ComponentModel.Category("Default")]
        public TransitionInSpeedType TransitionInSpeedType
        {
            get
            {
                return (TransitionInSpeedType)this.GetValue(TransitionInSpeedTypeProperty);
            }
            set
            {
                this.SetValue(TransitionInSpeedTypeProperty, value);
            }
        }
        #endregion //TransitionInSpeedType
        #endregion //Public Properties

        #region Event Overrides

        #region OnImplementation_PropertyChanged
        /// <summary>
        /// Handles change reports from the implementation. A null or empty name refreshes all four
        /// properties, while a specific name refreshes only the matching one. The base handler then
        /// runs, and finally a notification is raised for the four names this class owns.
        /// </summary>
        internal override void OnImplementation_PropertyChanged(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                // SetCurrentValue changes the effective value without replacing a binding or local
                // value a user has set. Because the value changes, the change callback also runs
                // and writes the same value back into the implementation.
                this.SetCurrentValue(ChartTypeProperty, this.Implementation.ChartType);
                this.SetCurrentValue(IsTransitionInEnabledProperty, this.Implementation.IsTransitionInEnabled);
                this.SetCurrentValue(TransitionInModeProperty, this.Implementation.TransitionInMode);
                this.SetCurrentValue(TransitionInSpeedTypeProperty, this.Implementation.TransitionInSpeedType);
            }
            else
            {
                // A name that matches none of the four cases belongs to the base chart, so nothing
                // is copied here and control passes straight to the base call.
                switch (propertyName)
                {
                    case "ChartType":
                        this.SetCurrentValue(ChartTypeProperty, this.Implementation.ChartType);
                        break;
                    case "IsTransitionInEnabled":
                        this.SetCurrentValue(IsTransitionInEnabledProperty, this.Implementation.IsTransitionInEnabled);
                        break;
                    case "TransitionInMode":
                        this.SetCurrentValue(TransitionInModeProperty, this.Implementation.TransitionInMode);
                        break;
                    case "TransitionInSpeedType":
                        this.SetCurrentValue(TransitionInSpeedTypeProperty, this.Implementation.TransitionInSpeedType);
                        break;
                }
            }

            // Runs after the local copies, so the base handler sees these properties already in
            // step with the implementation.
            base.OnImplementation_PropertyChanged(propertyName);

            switch (propertyName)
            {
                case "ChartType":
                case "IsTransitionInEnabled":
                case "TransitionInMode":
                case "TransitionInSpeedType":
                    OnPropertyChanged(propertyName);
                    break;
            }
        }
        #endregion //OnImplementation_PropertyChanged

        #endregion //Event Overrides
    }
}
