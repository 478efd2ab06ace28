/*
 * One-way WPF value converter that shows a DateTime as year/month/day; ConvertBack throws, so
 * two-way bindings cannot use it.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pack
{
    public class DateConvter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast directly, so null or a non-DateTime throws. The '/' is the current
            // thread culture's date separator, not one taken from the culture argument.
            return ((DateTime)value).ToString("yyyy/MM/dd");
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
