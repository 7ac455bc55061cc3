// Stands in for WPF's PresentationCore under Mono (which ships no WPF): the base of the WPF
// elements a WinForms screen hosts. There is no WPF renderer or input under Mono, so an element
// is never shown, takes no focus and raises no input events; it keeps what is set on it.
using System.Windows.Input;

namespace System.Windows
{
    public class UIElement : DependencyObject
    {
        public event MouseButtonEventHandler MouseUp;

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler PreviewKeyDown;

        /// <summary>Asks for keyboard focus; an element that is never shown can't take it.</summary>
        public bool Focus()
        {
            return false;
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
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
