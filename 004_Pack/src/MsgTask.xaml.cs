/*
 * A borderless confirm box. In WPF, Yes sets DialogResult to true, so a caller using ShowDialog
 * gets true back. No and the close button just close the window. Dragging the title label moves
 * the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pack
{
    /// <summary>
    /// MsgTask.xaml 的互動邏輯
    /// </summary>
    public partial class MsgTask : Window
    {
        #region 初始化
        public MsgTask()
        {
            InitializeComponent();
        }
        #endregion
        
        #region 按鈕功能
        #region 關閉視窗
        private void btnSetClose_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Yes按鈕
        private void Yes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Assigning DialogResult also closes a window opened with ShowDialog. On a window
            // opened with Show it throws InvalidOperationException.
            DialogResult = true;
        }
        #endregion

        #region No按鈕
        private void No_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {///關閉
            this.Close();
        }
        #endregion
        #endregion

        
        #region 功能事件
        #region 移動視窗
        private void lblTile_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is down, which holds because this runs
            // from MouseLeftButtonDown.
            this.DragMove();
        }
        #endregion
        #endregion
    }
}
