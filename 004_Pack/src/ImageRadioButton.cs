/*
 * RadioButton that adds an ImageSource dependency property, defaulting to null, so XAML styles or
 * bindings can give each button its own image.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pack
{
    public class ImageRadioButton:RadioButton
    {
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(ImageRadioButton), new UIPropertyMetadata(null));
    }
}
