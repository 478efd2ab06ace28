/*
 * Yes/No dialog with no message argument. Yes sets DialogResult to true, ending ShowDialog with
 * true; No or close ends it with false; the title label drags the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pack
{
    /// <summary>
    /// Interaction logic for MsgRecord.xaml
    /// </summary>
    public partial class MsgRecord : Window
    {
        public MsgRecord()
        {
            InitializeComponent();
        }

        private void btnSetClose_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Yes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Setting DialogResult throws InvalidOperationException unless the window was opened
            // with ShowDialog.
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
