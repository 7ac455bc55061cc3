// Stands in for WPF's PresentationCore under Mono (which ships no WPF): the types that the parts'
// types name as their fields, bases and interfaces, empty, so that Mono can read every type of a
// loaded assembly (its WCF looks for a client's contract among them). Nothing makes them work under
// Mono; Clipboard hands its work on to the WinForms clipboard.
namespace System.Windows
{
    public interface IDataObject
    {
    }

    public sealed class DataObject : IDataObject
    {
    }

    [Flags]
    public enum DragDropEffects
    {
        None = 0,
        Copy = 1,
        Move = 2,
        Link = 4,
        Scroll = int.MinValue,
        All = Copy | Move | Scroll,
    }

    public sealed class DragEventArgs : RoutedEventArgs
    {
    }

    public sealed class GiveFeedbackEventArgs : RoutedEventArgs
    {
    }

    public class FreezableCollection<T> : Media.Animation.Animatable
    {
    }

    public enum TextDataFormat
    {
        Text,
        UnicodeText,
        Rtf,
        Html,
        CommaSeparatedValue,
        Xaml,
    }

    /// <summary>The system clipboard, through the WinForms clipboard.</summary>
    public static class Clipboard
    {
        public static string GetText(TextDataFormat format)
        {
            return Forms.Clipboard.GetText((Forms.TextDataFormat)format);
        }
    }
}

namespace System.Windows.Input
{
    public sealed class Cursor
    {
    }

    public class MouseEventArgs : InputEventArgs
    {
    }

    public sealed class ExecutedRoutedEventArgs : RoutedEventArgs
    {
    }

    public delegate void ExecutedRoutedEventHandler(object sender, ExecutedRoutedEventArgs e);
}

namespace System.Windows.Media
{
    public struct Color
    {
    }

    public enum Stretch
    {
        None,
        Fill,
        Uniform,
        UniformToFill,
    }
}

namespace System.Windows.Media.Animation
{
    public abstract class Animatable : DependencyObject
    {
    }
}
