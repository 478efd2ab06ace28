/*
 * A user control whose combo box, PART_ComBox, lists timeClass objects supplied through
 * UpdateItems, with left and right buttons that step the selection and wrap around.
 * GetSelectMilliSecond turns the selected item's Time text into milliseconds by taking its first
 * run of digits and scaling it by the unit word the text contains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Text.RegularExpressions;  

namespace Pack
{/// <summary>
    /// cboDuration.xaml 的交互逻辑
    /// </summary>
    public partial class cboDuration : UserControl
    {
        public cboDuration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces every item and selects the first.
        /// </summary>
        public void UpdateItems(List<timeClass> times)
        {
            PART_ComBox.Items.Clear();

            foreach (var t in times)
            {
                PART_ComBox.Items.Add(t);
            }

            PART_ComBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Matches the first run of one or more digits, so "15 min" yields "15".
        /// </summary>
        Regex rule = new Regex("[0-9]{1,}");

        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            // Using > 0 means an index of -1, with nothing selected, also wraps to the last item.
            if (PART_ComBox.SelectedIndex > 0)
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

            // The selected item has to be a timeClass, or item is null and the next line throws.
            var item = PART_ComBox.SelectedItem as timeClass;

            string tb = item.Time;


            string mach = rule.Match(tb).Value;

            // The three tests are independent, so a text containing several unit words takes the
            // last match; text with none of them returns 0. For example, "5 min" gives 300000.
            if (tb.Contains("min"))
            {
                second = int.Parse(mach) * 60 * 1000;
            }

            if (tb.Contains("hour"))
            {
                second = int.Parse(mach) * 60 * 60 * 1000;
            }

            if (tb.Contains("day"))
            {
                // 24 days gives 2,073,600,000, which still fits in an int; 25 days would exceed
                // int.MaxValue.
                second = int.Parse(mach) * 24 * 60 * 60 * 1000;
            }

            return second;
        }
    }

    public class timeClass
    {
        public string Time {get;set;}
    }

}
