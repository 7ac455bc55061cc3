// Stand-in for Telerik's WPF controls: buttons, built on WPF's Button.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
        /// <summary>
        /// Font size of the button's content, set from XAML (Content_FontSize="13"); it is applied
        /// as the button's FontSize, which its content inherits.
        /// </summary>
        public static readonly DependencyProperty Content_FontSizeProperty =
            DependencyProperty.Register("Content_FontSize", typeof(double), typeof(RadButton),
                new PropertyMetadata(double.NaN, (d, e) =>
                {
                    double size = (double)e.NewValue;
                    if (!double.IsNaN(size))
                    {
                        ((RadButton)d).FontSize = size;
                    }
                }));

        public double Content_FontSize
        {
            get { return (double)GetValue(Content_FontSizeProperty); }
            set { SetValue(Content_FontSizeProperty, value); }
        }
    }
}
