/*
 * A user control whose PART_ComBox steps with wrap-around buttons. GetSelectMilliSecond reads the
 * selected item's TextBlock text and returns milliseconds: minutes when the text contains "min",
 * seconds otherwise.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;  

namespace Pack
{/// <summary>
    /// cboInterval.xaml 的交互逻辑
    /// </summary>
    public partial class cboInterval : UserControl
    {
        public cboInterval()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finds the first run of digits in the item text.
        /// </summary>
        Regex rule = new Regex("[0-9]{1,}");

        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            if (PART_ComBox.SelectedIndex != 0)
            {
                PART_ComBox.SelectedIndex -= 1;
            }
            else
            {
                PART_ComBox.SelectedIndex = PART_ComBox.Items.Count - 1;
            }
        }

        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            if (PART_ComBox.SelectedIndex != PART_ComBox.Items.Count - 1)
            {
                PART_ComBox.SelectedIndex += 1;
            }
            else
            {
                PART_ComBox.SelectedIndex = 0;
            }
        }

        public int GetSelectMilliSecond()
        {
            int second = 0;

            var item = PART_ComBox.SelectedItem as ComboBoxItem;

            // Each item has to be a ComboBoxItem holding a TextBlock, or tb is null and the lines
            // below throw.
            var tb = item.Content as TextBlock;


            // Text with no digits leaves nothing for int.Parse to read, and the parse throws.
            string mach =  rule.Match(tb.Text).Value;

            // "2 min" gives 120000, while any text without "min", such as "30 s", is read as
            // seconds and gives 30000.
            if (tb.Text.Contains("min"))
            {
                second = int.Parse(mach) * 60 * 1000;
            }
            else
            {
                second = int.Parse(mach) * 1000;
            }

            return second;
        }
    }
}
