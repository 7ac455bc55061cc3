// Stand-in for Telerik's WPF controls: tabs, built on WPF's TabControl and TabItem.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent id, IList removedItems, IList addedItems)
            : base(id, removedItems, addedItems)
        {
        }
    }

    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);

    /// <summary>
    /// Derives from WPF's TabControl, unlike Telerik's RadTabControl, which does not derive from
    /// it.
    /// </summary>
    public class RadTabControl : TabControl
    {
        public static readonly new RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("RadSelectionChanged", RoutingStrategy.Bubble, typeof(RadSelectionChangedEventHandler), typeof(RadTabControl));

        public new event RadSelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            RaiseEvent(new RadSelectionChangedEventArgs(SelectionChangedEvent, e.RemovedItems, e.AddedItems));
        }
    }

    public class RadTabItem : TabItem
    {
    }
}
