/*
 * Window code-behind whose export button closes the window with a positive dialog result; the text
 * box handlers do nothing.
 */
using System.Windows;
using System.Windows.Input;



namespace Pack
{
    /// <summary>
    /// Interaction logic for WinHarmReport.xaml
    /// </summary>
    public partial class WinHarmReport : Window
    {
        public WinHarmReport()
        {
            InitializeComponent();
        }

        private void btnExportData_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }

        private void txtData1_MouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
           
        }

        private void txtData1_KeyDown_1(object sender, KeyEventArgs e)
        {
        }
    }
}
