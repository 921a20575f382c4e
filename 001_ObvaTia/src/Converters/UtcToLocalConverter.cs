using System;
using System.Globalization;
using Xamarin.Forms;

namespace ObvaTia.Converters
{
    /// <summary>
    /// Shows a date held in UTC in local time; runs before the binding's StringFormat.
    /// </summary>
    public class UtcToLocalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime date)
                return date.ToLocalTime();

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime date)
                return date.ToUniversalTime();

            return value;
        }
    }
}
