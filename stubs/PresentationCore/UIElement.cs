// Stands in for WPF's PresentationCore under Mono (which ships no WPF): the base of the WPF
// elements a WinForms screen hosts. There is no WPF renderer or input under Mono, so an element
// is never shown, takes no focus and raises no input events; it keeps what is set on it, and its
// host raises the element's routed events that tell its life (FrameworkElement's Loaded).
using System.Collections.Generic;
using System.Windows.Input;

namespace System.Windows
{
    public class UIElement : DependencyObject
    {
        private readonly Dictionary<RoutedEvent, Delegate> handlers = new Dictionary<RoutedEvent, Delegate>();

        public event MouseButtonEventHandler MouseUp;

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler PreviewKeyDown;

        /// <summary>Asks for keyboard focus; an element that is never shown can't take it.</summary>
        public bool Focus()
        {
            return false;
        }

        public void AddHandler(RoutedEvent routedEvent, Delegate handler)
        {
            handlers.TryGetValue(routedEvent, out Delegate present);
            handlers[routedEvent] = Delegate.Combine(present, handler);
        }

        public void RemoveHandler(RoutedEvent routedEvent, Delegate handler)
        {
            if (handlers.TryGetValue(routedEvent, out Delegate present))
                handlers[routedEvent] = Delegate.Remove(present, handler);
        }

        /// <summary>Calls this element's handlers of the event (no element tree to route through under Mono).</summary>
        public void RaiseEvent(RoutedEventArgs e)
        {
            e.Source = e.Source ?? this;
            if (handlers.TryGetValue(e.RoutedEvent, out Delegate handler) && handler != null)
                handler.DynamicInvoke(this, e);
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum RoutingStrategy
    {
        Tunnel,
        Bubble,
        Direct,
    }

    /// <summary>An event that elements raise by RaiseEvent (each element calls its own handlers).</summary>
    public sealed class RoutedEvent
    {
        internal RoutedEvent(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public static class EventManager
    {
        public static RoutedEvent RegisterRoutedEvent(string name, RoutingStrategy routingStrategy, Type handlerType, Type ownerType)
        {
            return new RoutedEvent(name);
        }
    }

    public class RoutedEventArgs : EventArgs
    {
        public RoutedEventArgs()
        {
        }

        public RoutedEventArgs(RoutedEvent routedEvent)
        {
            RoutedEvent = routedEvent;
        }

        public RoutedEvent RoutedEvent { get; set; }

        public object Source { get; set; }

        public bool Handled { get; set; }
    }

    /// <summary>Whether an element is shown, hidden keeping its room, or left out of the layout.</summary>
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed,
    }

    /// <summary>How text lines up: the view models' column attributes name it.</summary>
    public enum TextAlignment
    {
        Left,
        Right,
        Center,
        Justify,
    }
}
