/*
 * Turns a bound bool into a Visibility for one-way WPF bindings. ProvideValue returns the instance
 * itself, so XAML can use the converter inline as a markup extension without a resource entry.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace ServiceToolUart.Converters
{
    [MarkupExtensionReturnType(typeof(Visibility))]
    class BooleanToVisibilityConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Starts as Collapsed. Setting HiddenType in XAML swaps in the shared box for the chosen
        /// value; the property has no getter.
        /// </summary>
        private object HiddenTypeBox = VisibilityBoxes.CollapsedBox;

        public Visibility HiddenType
        {
            set
            {
                HiddenTypeBox = VisibilityBoxes.Box(value);
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true yields Visible. False, null and any non-bool value all yield the
            // HiddenType box.
            return value is bool v && v ? VisibilityBoxes.VisibleBox : HiddenTypeBox;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Writing a value back through this converter always throws, so it only suits one-way
            // bindings.
            throw new NotSupportedException("実装されていません。");
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
