/*
 * Confirmation window that shows a caller-supplied message. Yes sets DialogResult to true so
 * ShowDialog returns true, while No and the close button close it without a result, which makes
 * ShowDialog return false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pack
{
    /// <summary>
    /// Interaction logic for MsgOpenFile.xaml
    /// </summary>
    public partial class MsgOpenFile : Window
    {
        public MsgOpenFile(string msg)
        {
            InitializeComponent();
            // lblMsg exists only after InitializeComponent has loaded the XAML, so the text is set
            // after that call.
            lblMsg.Text = msg;
        }

        private void btnSetClose_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Yes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = true;
        }

        private void No_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void lblTile_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
