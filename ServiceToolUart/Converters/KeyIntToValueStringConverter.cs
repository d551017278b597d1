using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace ServiceToolUart.Converters
{
    /// <summary>
    /// Turns an axis value into the label text registered for its whole number; a value with no
    /// label shows nothing.
    /// </summary>
    public class KeyIntToValueStringConverter : IValueConverter
    {
        public Dictionary<int, string> ParameterList { get; } = new Dictionary<int, string>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var key = System.Convert.ToInt32(value, culture);
            return ParameterList.TryGetValue(key, out var text) ? text : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
