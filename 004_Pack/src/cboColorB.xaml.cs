/*
 * Works like cboColor, except that each item's content is a Border rather than a TextBlock. Two
 * wrap-around buttons step PART_ComBox. GetSelectColor turns the selected Border's background into
 * "#RRGGBB". SetSelectColor selects the item for one of eight fixed strings. IsEditColor toggles
 * the visibility of the step buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pack
{
    /// <summary>
    /// cboColorB.xaml 的交互逻辑
    /// </summary>
    public partial class cboColorB : UserControl
    {
        /// <summary>
        /// The default is false, and the callback runs only on a change, so the buttons keep their
        /// initial visibility until IsEditColor is first changed.
        /// </summary>
        public static readonly DependencyProperty IsEditColorProperty =
           DependencyProperty.Register("IsEditColor", typeof(bool), typeof(cboColorB), new UIPropertyMetadata(false,
               new PropertyChangedCallback(Serverabc)));
        public cboColorB()
        {
            InitializeComponent();
        }

        private void btnLeft_Click(object sender, RoutedEventArgs e)       
        {
            // From the first item, stepping left wraps to the last; with 8 items, index 0 goes to
            // 7.
            if(PART_ComBox.SelectedIndex != 0)
            {
                PART_ComBox.SelectedIndex -= 1;
            }
            else
            {
                PART_ComBox.SelectedIndex = PART_ComBox.Items.Count - 1;
            }
        }

        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            // From the last item, stepping right wraps to the first.
            if (PART_ComBox.SelectedIndex != PART_ComBox.Items.Count-1)
            {
                PART_ComBox.SelectedIndex += 1;
            }
            else
            {
                PART_ComBox.SelectedIndex = 0;
            }
        }

        public string GetSelectColor()
        {
            // Each item has to be a ComboBoxItem whose content is a Border with a SolidColorBrush
            // background; a different shape makes an `as` return null, and the next access throws.
            var item = PART_ComBox.SelectedItem as ComboBoxItem;

            var tb = item.Content as Border;

            var color = (tb.Background as SolidColorBrush).Color;
            // Only red, green and blue are written, as two upper-case hex digits each; R=255, G=0,
            // B=16 yields "#FF0010".
            string str = string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);

            return str;
        }


        public bool SetSelectColor(string color)
        {
            // Because of ToLower, upper-case strings match too, so GetSelectColor's output can be
            // passed straight back; null throws.
            color = color.ToLower();

            // If no case matches, false is returned and the current selection stays.
            bool isok = false;
            switch(color)
            {
                // The index in each case is tied to the item's position in PART_ComBox.
                case "#bd9a7a":
                    PART_ComBox.SelectedIndex = 0;
                    isok = true;
                    break;
                case "#3e87cb":
                    PART_ComBox.SelectedIndex = 1;
                    isok = true;
                    break;
                case "#da291c":
                    PART_ComBox.SelectedIndex = 2;
                    isok = true;
                    break;
                case "#008755":
                    PART_ComBox.SelectedIndex = 3;
                    isok = true;
                    break;
                case "#c7c9c7":
                    PART_ComBox.SelectedIndex = 4;
                    isok = true;
                    break;
                case "#f9f9f9":
                    PART_ComBox.SelectedIndex = 5;
                    isok = true;
                    break;
                case "#ff9e1b":
                    PART_ComBox.SelectedIndex = 6;
                    isok = true;
                    break;
                case "#000000":
                    PART_ComBox.SelectedIndex = 7;
                    isok = true;
                    break;
            }

            return isok;
        }
        public bool IsEditColor
        {
            get { return (bool)GetValue(IsEditColorProperty); }
            set { SetValue(IsEditColorProperty, value); }
        }
        private static void Serverabc(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            cboColorB cb = (cboColorB)d;
            if (e.NewValue != e.OldValue)
            {
                if (cb.IsEditColor == true)
                {
                    // Hidden keeps the space the buttons occupy, so the layout around them does
                    // not move.
                    cb.btnLeft.Visibility = Visibility.Visible;
                    cb.btnRight.Visibility = Visibility.Visible;
                }
                else
                {
                    cb.btnLeft.Visibility = Visibility.Hidden;
                    cb.btnRight.Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
