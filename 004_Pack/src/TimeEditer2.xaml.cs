using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pack
{
    /// <summary>
    /// TimeEditer2.xaml 的交互逻辑: a time of day as hour and minute boxes.
    /// </summary>
    public partial class TimeEditer2 : UserControl
    {
        public TimeEditer2()
        {
            InitializeComponent();
            Hour = 0;
            Minute = 0;
        }

        /// <summary>
        /// 0-23; a larger typed number reads as 23, an empty box as 0.
        /// </summary>
        public int Hour
        {
            get { return TimeEditer.ReadBox(txtHour, 23); }
            set { txtHour.Text = value.ToString("00"); }
        }

        /// <summary>
        /// 0-59.
        /// </summary>
        public int Minute
        {
            get { return TimeEditer.ReadBox(txtMinute, 59); }
            set { txtMinute.Text = value.ToString("00"); }
        }

        private void txt_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only digits can be typed.
            e.Handled = !e.Text.All(char.IsDigit);
        }
    }
}
