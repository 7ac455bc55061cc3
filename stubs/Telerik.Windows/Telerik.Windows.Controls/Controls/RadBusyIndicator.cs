// Stand-in for Telerik's WPF controls: the busy indicator, a content control that disables its
// content while IsBusy is set.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadBusyIndicator : ContentControl
    {
        /// <summary>
        /// Busy only turns off hit testing here, and BusyContent is never shown, while Telerik's
        /// indicator displays it over the content while busy.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(RadBusyIndicator),
                new PropertyMetadata(false, (d, e) => ((RadBusyIndicator)d).IsHitTestVisible = !(bool)e.NewValue));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(RadBusyIndicator), new PropertyMetadata(null));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }
    }
}
