using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pack
{
    /// <summary>
    /// TimeEditer.xaml 的交互逻辑: a time of day as hour, minute and second boxes.
    /// </summary>
    public partial class TimeEditer : UserControl
    {
        public TimeEditer()
        {
            InitializeComponent();
            Hour = 0;
            Minute = 0;
            Second = 0;
        }

        /// <summary>
        /// 0-23; a larger typed number reads as 23, an empty box as 0.
        /// </summary>
        public int Hour
        {
            get { return ReadBox(txtHour, 23); }
            set { txtHour.Text = value.ToString("00"); }
        }

        /// <summary>
        /// 0-59.
        /// </summary>
        public int Minute
        {
            get { return ReadBox(txtMinute, 59); }
            set { txtMinute.Text = value.ToString("00"); }
        }

        /// <summary>
        /// 0-59.
        /// </summary>
        public int Second
        {
            get { return ReadBox(txtSecond, 59); }
            set { txtSecond.Text = value.ToString("00"); }
        }

        internal static int ReadBox(TextBox box, int max)
        {
            int value;
            int.TryParse(box.Text, out value);
            return Math.Min(Math.Max(value, 0), max);
        }

        private void txt_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only digits can be typed.
            e.Handled = !e.Text.All(char.IsDigit);
        }
    }
}
