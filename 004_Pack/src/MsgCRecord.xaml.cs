/*
 * Yes/No confirmation window. Yes sets DialogResult to true, which closes a window opened with
 * ShowDialog and makes that call return true. No and the close button just close it, so ShowDialog
 * returns false. Dragging the title label moves the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pack
{
    /// <summary>
    /// Interaction logic for MsgCRecord.xaml
    /// </summary>
    public partial class MsgCRecord : Window
    {
        public MsgCRecord()
        {
            InitializeComponent();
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
