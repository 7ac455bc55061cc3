// Stands in for WPF's PresentationCore under Mono (which ships no WPF): the keyboard and mouse
// event types that hosted elements' handlers name. No WPF input reaches an element under Mono, so
// nothing creates these arguments; they exist so that the handlers' code loads.
namespace System.Windows.Input
{
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class InputEventArgs : RoutedEventArgs
    {
    }

    public class KeyboardEventArgs : InputEventArgs
    {
        public KeyboardDevice KeyboardDevice { get; protected set; }
    }

    public class KeyEventArgs : KeyboardEventArgs
    {
        public Key Key { get; protected set; }
    }

    public class MouseButtonEventArgs : InputEventArgs
    {
    }

    public abstract class KeyboardDevice
    {
        public ModifierKeys Modifiers { get; protected set; }
    }
}
