// Stands in for WPF's PresentationFramework under Mono (which ships no WPF): the controls that a
// WinForms screen's hosted WPF list is made of. Nothing is drawn (there is no WPF renderer under
// Mono); the controls keep their content, items and selection as the screen's code sets and reads
// them.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        public static readonly RoutedEvent LoadedEvent = EventManager.RegisterRoutedEvent("Loaded", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(FrameworkElement));

        public FrameworkElement()
        {
            Loaded += (sender, e) => IsLoaded = true;
        }

        /// <summary>Raised when the element is placed where it shows: its host raises it (nothing is laid out under Mono).</summary>
        public event RoutedEventHandler Loaded
        {
            add { AddHandler(LoadedEvent, value); }
            remove { RemoveHandler(LoadedEvent, value); }
        }

        public bool IsLoaded { get; private set; }

        /// <summary>The object the element's bindings read from.</summary>
        public object DataContext { get; set; }
    }
}

namespace System.Windows
{
    /// <summary>A set of property values for elements; nothing applies it under Mono.</summary>
    public class Style
    {
    }
}

namespace System.Windows.Data
{
    /// <summary>A view over a list of items.</summary>
    public class CollectionView
    {
        public virtual int Count
        {
            get { return 0; }
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl
    {
    }

    /// <summary>Chooses a style for an item by the item; the default chooses none.</summary>
    public class StyleSelector
    {
        public virtual Style SelectStyle(object item, DependencyObject container)
        {
            return null;
        }
    }

    /// <summary>A piece of text.</summary>
    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    /// <summary>The items an ItemsControl shows: those of its ItemsSource, in order.</summary>
    public sealed class ItemCollection : CollectionView
    {
        private readonly List<object> items = new List<object>();

        internal void Reset(IEnumerable source)
        {
            items.Clear();
            if (source != null)
            {
                foreach (var item in source)
                {
                    items.Add(item);
                }
            }
        }

        internal int IndexOf(object item)
        {
            return items.IndexOf(item);
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index]; }
        }
    }

    public class ItemsControl : Control
    {
        private IEnumerable itemsSource;

        public ItemsControl()
        {
            Items = new ItemCollection();
        }

        public ItemCollection Items { get; }

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                Items.Reset(value);
                OnItemsSourceChanged();
            }
        }

        /// <summary>The property of each item that is shown for it.</summary>
        public string DisplayMemberPath { get; set; }

        internal virtual void OnItemsSourceChanged()
        {
        }
    }

    public class ListBox : Primitives.Selector
    {
        /// <summary>Brings an item into view; nothing is drawn under Mono, so there is nothing to scroll.</summary>
        public void ScrollIntoView(object item)
        {
        }
    }

    public abstract class VirtualizingPanel
    {
        /// <summary>Asks a list to create only the rows it shows; with nothing drawn, no row is created either way.</summary>
        public static void SetIsVirtualizing(DependencyObject element, bool value)
        {
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    /// <summary>An ItemsControl with one selected item; a new item source clears the selection.</summary>
    public abstract class Selector : ItemsControl
    {
        private int selectedIndex = -1;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value >= 0 && value < Items.Count ? value : -1; }
        }

        public object SelectedItem
        {
            get { return selectedIndex >= 0 ? Items[selectedIndex] : null; }
            set { selectedIndex = Items.IndexOf(value); }
        }

        internal override void OnItemsSourceChanged()
        {
            selectedIndex = -1;
        }
    }
}
