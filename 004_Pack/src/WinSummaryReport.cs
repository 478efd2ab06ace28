/*
 * Dialog that collects the text fields for a summary report. Pasting into four of its text boxes
 * is cancelled, and typed input is refused once the text would exceed 10 bytes in GBK encoding.
 * Clicking export sets DialogResult to true, which closes the dialog and makes ShowDialog return
 * true.
 */
#region

using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion

namespace Pack
{
    /// <summary>
    ///     WinSummaryReport.xaml 的交互逻辑
    /// </summary>
    public partial class WinSummaryReport : Window
    {
        public WinSummaryReport()
        {
            InitializeComponent();

            // Pasting does not raise PreviewTextInput, so cancelling it keeps the byte limit from
            // being bypassed.
            DataObject.AddPastingHandler(txtSumDateName, txtSumNameSite_PastingEvent);
            DataObject.AddPastingHandler(txtSumCompany, txtSumNameSite_PastingEvent);
            DataObject.AddPastingHandler(txtSumName, txtSumNameSite_PastingEvent);
            DataObject.AddPastingHandler(txtSumNameSite, txtSumNameSite_PastingEvent);
        }

        private void txtSumNameSite_PastingEvent(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
        }

        private void btnExportData_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog.
            DialogResult = true;
        }

        private void txtData1_MouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
        }

        private void txtData1_KeyDown_1(object sender, KeyEventArgs e)
        {
        }

        private void datePickerEnd_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void txtSumNameSite_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void txtSumNameSite_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// GBK stores ASCII characters in one byte and Chinese characters in two, so 10 bytes
        /// allows 10 Latin or 5 Chinese characters. For "abcdefgh" with the caret at 2, typing a
        /// Chinese character gives 10 bytes and is accepted; a second one gives 12 and is refused.
        /// </summary>
        private void txtSumNameSite_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var txt = sender as TextBox;
            var limitNum = 10; //限制最大byte长度
            // Measures the text as it would be once the typed input replaces the selection.
            var byteLen = Encoding.GetEncoding("GBK").GetByteCount(txt.Text.Remove(txt.SelectionStart, txt.SelectionLength).Insert(txt.SelectionStart, e.Text));
            if (byteLen > limitNum)
            {
                // Marking the event handled drops the typed text before it reaches the TextBox.
                e.Handled = true; //超出后，取消本次输入
                
            }
            else
            {
                return;
            }
        }
    }
}
