// Stands in for WPF's PresentationFramework under Mono (which ships no WPF): the types that the
// parts' types name as their fields, bases and interfaces, empty, so that Mono can read every type of
// a loaded assembly (its WCF looks for a client's contract among them). Nothing makes them work under
// Mono; OpenFileDialog hands its work on to the WinForms file dialog.
using System.Globalization;
using System.IO;

namespace Microsoft.Win32
{
    public abstract class CommonDialog
    {
        public abstract bool? ShowDialog();
    }

    public abstract class FileDialog : CommonDialog
    {
        public string FileName { get; set; }
    }

    /// <summary>The file dialog, through the WinForms one.</summary>
    public sealed class OpenFileDialog : FileDialog
    {
        /// <summary>
        /// Only FileName goes to the WinForms dialog and comes back from it; any answer but OK
        /// gives false, as WPF's dialog does on cancel, and leaves FileName as it was.
        /// </summary>
        public override bool? ShowDialog()
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog { FileName = FileName })
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
                FileName = dialog.FileName;
                return true;
            }
        }

        public Stream OpenFile()
        {
            return File.OpenRead(FileName);
        }
    }
}

namespace System.Windows
{
    /// <summary>
    /// This stub has no members, so it neither opens nor shows anything, unlike WPF's Window, which
    /// opens with Show or ShowDialog and has a title, size and state.
    /// </summary>
    public class Window : Controls.ContentControl
    {
    }

    public enum ResizeMode
    {
        NoResize,
        CanMinimize,
        CanResize,
        CanResizeWithGrip,
    }

    public enum WindowState
    {
        Normal,
        Minimized,
        Maximized,
    }

    public enum WindowStyle
    {
        None,
        SingleBorderWindow,
        ThreeDBorderWindow,
        ToolWindow,
    }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public interface IMultiValueConverter
    {
        object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture);
    }

    public class Binding
    {
    }
}

namespace System.Windows.Documents
{
    public abstract class Block
    {
    }

    public class TextPointer
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton : ContentControl
    {
    }
}

namespace System.Windows.Controls
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class DataGridBeginningEditEventArgs : EventArgs
    {
    }

    public class AddingNewItemEventArgs : EventArgs
    {
    }

    public class DataGridAutoGeneratingColumnEventArgs : EventArgs
    {
    }

    public class DataGridCellEditEndingEventArgs : EventArgs
    {
    }

    public class DataGridPreparingCellForEditEventArgs : EventArgs
    {
    }

    public class DataGridRowClipboardEventArgs : EventArgs
    {
    }

    public class DataGridRowDetailsEventArgs : EventArgs
    {
    }

    public class DataGridRowEditEndingEventArgs : EventArgs
    {
    }

    public class DataGridRowEventArgs : EventArgs
    {
    }

    public class DataGridSortingEventArgs : EventArgs
    {
    }

    public class SelectedCellsChangedEventArgs : EventArgs
    {
    }

    public class ContextMenuEventArgs : RoutedEventArgs
    {
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public class ValidationResult
    {
    }

    public class DataGridCell : ContentControl
    {
    }

    public struct DataGridCellInfo
    {
    }

    public abstract class ValidationRule
    {
    }

    public class Button : ContentControl
    {
    }

    public class CheckBox : Primitives.ToggleButton
    {
    }

    public class RadioButton : Primitives.ToggleButton
    {
    }

    public class ComboBox : Primitives.Selector
    {
    }

    public class ContextMenu : ItemsControl
    {
    }

    public class MenuItem : ItemsControl
    {
    }

    public class DataGrid : Primitives.Selector
    {
    }

    public abstract class DataGridColumn
    {
    }

    public class DataGridRow : Control
    {
    }

    public class DatePicker : Control
    {
    }

    public class DockPanel : FrameworkElement
    {
    }

    public class Grid : FrameworkElement
    {
    }

    public class HeaderedContentControl : ContentControl
    {
    }

    public class GroupBox : HeaderedContentControl
    {
    }

    public class TabItem : HeaderedContentControl
    {
    }

    public class TabControl : Primitives.Selector
    {
    }

    public class Image : FrameworkElement
    {
    }

    public class Label : ContentControl
    {
    }

    public class ListBoxItem : ContentControl
    {
    }

    public class ProgressBar : Control
    {
    }

    public class RichTextBox : Control
    {
    }

    public class Separator : Control
    {
    }

    public class TextBox : Control
    {
    }

    public class ToolTip : ContentControl
    {
    }

    public class TreeView : ItemsControl
    {
    }

    public class TreeViewItem : ItemsControl
    {
    }
}
