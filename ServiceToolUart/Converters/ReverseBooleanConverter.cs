/*
 * Negates a bound bool in both binding directions and can be used inline in XAML as a markup
 * extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace ServiceToolUart.Converters
{
    [MarkupExtensionReturnType(typeof(bool))]
    class ReverseBooleanConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true becomes false; false, null and any non-bool value all become true.
            return value is bool v && v ? BooleanBoxes.FalseBox : BooleanBoxes.TrueBox;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The same negation as Convert, so a two-way binding writes the source's original
            // value back after a round trip.
            return value is bool v && v ? BooleanBoxes.FalseBox : BooleanBoxes.TrueBox;
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
