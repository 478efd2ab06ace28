/*
 * WPF converter that shortens decimal strings to three decimal places for display and leaves other
 * text as it is, including anything that contains "--".
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace Pack
{
    class StringFomatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = (string)value;
            if (str != null)
            {
                if (!str.Contains("--"))
                {
                    if (str.Contains('.'))
                    {
                        string[] s1 = str.Split('.');
                        string s2 = s1[1];
                        // Rounding happens only when more than three characters follow the first
                        // dot: "1.23456" becomes "1.235" while "1.2" stays, and a string TryParse
                        // rejects becomes "0.000".
                        if (s2.Length > 3)
                        {
                            double retV1 = 0;
                            double.TryParse(str,out retV1);
                            str = retV1.ToString("F3");
                        }
                    }
                }
            }
            return str;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        
    }
}
