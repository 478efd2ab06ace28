/*
 * One-way WPF converter that shows a DateTime as 24-hour time, so 14:05:09 on any date displays as
 * "14:05:09".
 */
using System;
using System.Text;
using System.Windows.Data;

namespace Pack
{
    public class TimeConvter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws if the bound value is null or not a DateTime.
            return ((DateTime)value).ToString("HH:mm:ss");
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
