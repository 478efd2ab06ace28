/*
 * Confirmation dialog showing a bindable TipText message. The yes area sets DialogResult to true,
 * while the no area and the close button only close the window, so ShowDialog returns false for
 * them. Dragging on the title label moves the window.
 */
using System.Windows;
using System.Windows.Input;

namespace Pack
{
    public partial class DelWindow 
    {
        public DelWindow()
        {
            InitializeComponent();
        }

        public string TipText
        {
            get { return (string)GetValue(TipTextProperty); }
            set { SetValue(TipTextProperty, value); }
        }

        // Using a DependencyProperty as the backing store for TipText.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TipTextProperty =
            DependencyProperty.Register("TipText", typeof(string), typeof(DelWindow), new UIPropertyMetadata(""));

        private void btnSetClose_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Yes_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog; on a window not shown
            // that way WPF throws InvalidOperationException.
            DialogResult = true;
        }

        private void No_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void lblTile_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
