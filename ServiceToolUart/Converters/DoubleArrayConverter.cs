using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace ServiceToolUart.Converters
{
    /// <summary>
    /// Gathers the bound values into one double array, in binding order, for a view-model method
    /// that takes the widths of several elements (SystemOverviewWindowViewModel.FitIndoorScale).
    /// </summary>
    [MarkupExtensionReturnType(typeof(double[]))]
    class DoubleArrayConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Select(x => x is double v ? v : 0.0).ToArray();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
