// Stand-in for Telerik's WPF controls: the rich text box's formatting UI (color pickers and the
// attached command that ties a picker or combo box to an editor command).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.RichTextBoxUI")]

namespace Telerik.Windows.Controls.RichTextBoxUI
{
    using Telerik.Windows.Controls.RichTextBoxUI.ColorPickers;

    /// <summary>
    /// Attached RichTextCommand: the command a formatting control runs with its chosen value (a
    /// selector's selected item, a color picker's color).
    /// </summary>
    public static class RadRichTextBoxRibbonUI
    {
        public static readonly DependencyProperty RichTextCommandProperty =
            DependencyProperty.RegisterAttached("RichTextCommand", typeof(ICommand), typeof(RadRichTextBoxRibbonUI),
                new PropertyMetadata(null, OnRichTextCommandChanged));

        public static ICommand GetRichTextCommand(DependencyObject element)
        {
            return (ICommand)element.GetValue(RichTextCommandProperty);
        }

        public static void SetRichTextCommand(DependencyObject element, ICommand value)
        {
            element.SetValue(RichTextCommandProperty, value);
        }

        private static void OnRichTextCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                return;
            }

            if (d is Selector selector)
            {
                selector.SelectionChanged += (s, args) => Run(selector, selector.SelectedItem);
            }
            else if (d is FormattingColorPicker picker)
            {
                picker.SelectedColorChanged += (s, args) => Run(picker, picker.SelectedColor);
            }
        }

        private static void Run(DependencyObject element, object value)
        {
            var command = GetRichTextCommand(element);
            if (command != null && value != null && command.CanExecute(value))
            {
                command.Execute(value);
            }
        }
    }
}

namespace Telerik.Windows.Controls.RichTextBoxUI.ColorPickers
{
    /// <summary>
    /// Picks a text color; SelectedColorChanged tells of a new choice.
    /// </summary>
    public class FormattingColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(FormattingColorPicker),
                new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((FormattingColorPicker)d).SelectedColorChanged?.Invoke(d, System.EventArgs.Empty)));

        public event System.EventHandler SelectedColorChanged;

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }
    }
}
