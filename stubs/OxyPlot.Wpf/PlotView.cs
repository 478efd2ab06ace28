// Stand-in for OxyPlot.Wpf's PlotView (the OxyPlot.Wpf package is not served): a WPF control
// in the http://oxyplot.org/wpf XML namespace that holds the PlotModel it shows and its
// controller. It renders nothing; the models and controllers come from OxyPlot.Core.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    public class PlotView : Control
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register(nameof(Model), typeof(PlotModel), typeof(PlotView));

        private IPlotController defaultController;

        /// <summary>The model shown by the view.</summary>
        public PlotModel Model
        {
            get => (PlotModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        /// <summary>The controller that handles the view's input (a default PlotController).</summary>
        public IPlotController ActualController => defaultController ?? (defaultController = new PlotController());
    }
}
