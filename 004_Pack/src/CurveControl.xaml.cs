/*
 * Code-behind for a WPF control hosting an OxyPlot plotView, where left mouse presses trigger none
 * of the plot's built-in interactions.
 */
using OxyPlot;
using OxyPlot.Wpf;
using System.Windows;
using System.Windows.Input;

namespace Pack
{
    /// <summary>
    /// CurveControl.xaml 的交互逻辑
    /// </summary>
    public partial class CurveControl
    {
        public CurveControl()
        {
            InitializeComponent();
            // Removes every command the plot controller binds to a left press.
            plotView.ActualController.UnbindMouseDown(OxyMouseButton.Left);
        }

        private void PlotView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops WPF routing it further up the element tree.
            e.Handled = true;
        }

        private void PlotView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }


}
