/*
 * Two one-way WPF value converters that pick a brush from the element passed in as the binding
 * value. BackgroundConverter gives ListView rows alternating backgrounds by their position in the
 * owning list. BackgroundConverter2 returns white or black depending on a control's current solid
 * background color. ConvertBack throws in both.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Pack
{
    class BackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value has to be a ListViewItem, or the cast throws;
            // ItemsControlFromItemContainer then finds the ListView that generated it.
            var item = (System.Windows.Controls.ListViewItem)value;
            var listView = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(item) as System.Windows.Controls.ListView;
            int index = listView.ItemContainerGenerator.IndexFromContainer(item);

            // Rows 0, 2, 4… take the first brush and rows 1, 3… the second. An index of -1 gives
            // -1 % 2 == -1 in C#, so it falls to the else branch.
            if (index % 2 == 0)
            {
                return new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#3F76A5"));
            }
            else
            {
                return new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#305B7F"));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

     class BackgroundConverter2 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // White is returned whenever the background is not a SolidColorBrush.
            System.Windows.Media.SolidColorBrush temp = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

            var control = value as System.Windows.Controls.Control;
            if (control.Background is System.Windows.Media.SolidColorBrush)
            {
                // Color.ToString() includes the alpha digits, and upper-casing makes the test
                // case-insensitive. A background of #FFF9F9F9 therefore contains "F9F9F9" and gets
                // black.
                string color = (control.Background as System.Windows.Media.SolidColorBrush).Color.ToString().ToUpper();

                if (color.Contains("F9F9F9"))
                {
                    temp = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
                }
            }

            return temp;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
