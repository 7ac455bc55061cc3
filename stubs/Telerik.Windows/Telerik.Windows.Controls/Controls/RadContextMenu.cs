// Stand-in for Telerik's WPF controls: the context menu, built on WPF's ContextMenu and MenuItem.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadContextMenu : ContextMenu
    {
        /// <summary>
        /// Attached: the RadContextMenu of an element. It is set as the element's ContextMenu too,
        /// so WPF opens it on right-click.
        /// </summary>
        public static readonly DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu),
                new PropertyMetadata(null, OnContextMenuChanged));

        public static readonly RoutedEvent OpeningEvent =
            EventManager.RegisterRoutedEvent("Opening", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadContextMenu));

        public static readonly RoutedEvent ItemClickEvent =
            EventManager.RegisterRoutedEvent("ItemClick", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadContextMenu));

        private UIElement clickedElement;

        public RadContextMenu()
        {
            AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(OnMenuItemClick));
        }

        public event RadRoutedEventHandler Opening
        {
            add { AddHandler(OpeningEvent, value); }
            remove { RemoveHandler(OpeningEvent, value); }
        }

        public event RadRoutedEventHandler ItemClick
        {
            add { AddHandler(ItemClickEvent, value); }
            remove { RemoveHandler(ItemClickEvent, value); }
        }

        /// <summary>
        /// The element the menu is attached to.
        /// </summary>
        public UIElement UIElement
        {
            get { return PlacementTarget; }
        }

        public static RadContextMenu GetContextMenu(DependencyObject element)
        {
            return (RadContextMenu)element.GetValue(ContextMenuProperty);
        }

        public static void SetContextMenu(DependencyObject element, RadContextMenu value)
        {
            element.SetValue(ContextMenuProperty, value);
        }

        /// <summary>
        /// The element of type T under the mouse when the menu was opened (or its nearest parent
        /// of that type), or null.
        /// </summary>
        public T GetClickedElement<T>() where T : DependencyObject
        {
            DependencyObject current = clickedElement;
            while (current != null && !(current is T))
            {
                current = current is Visual || current is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(current)
                    : LogicalTreeHelper.GetParent(current);
            }

            return current as T;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadMenuItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is MenuItem || item is Separator;
        }

        protected override void OnOpened(RoutedEventArgs e)
        {
            // Opening is raised here only once WPF has already opened the menu, and a handled
            // Opening closes it again. Telerik's context menu raises Opening before the menu
            // opens.
            clickedElement = Mouse.DirectlyOver as UIElement ?? PlacementTarget;
            var opening = new RadRoutedEventArgs(OpeningEvent, this);
            RaiseEvent(opening);
            if (opening.Handled)
            {
                IsOpen = false;
                return;
            }

            base.OnOpened(e);
        }

        private void OnMenuItemClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RadRoutedEventArgs(ItemClickEvent, e.OriginalSource));
        }

        private static void OnContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                element.ContextMenu = e.NewValue as RadContextMenu;
            }
        }
    }

    public class RadMenuItem : MenuItem
    {
        public static readonly new RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("RadClick", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadMenuItem));

        public new event RadRoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
        }
    }

    public class RadMenuSeparatorItem : Separator
    {
    }
}
