// Stand-in for Telerik's WPF controls: smaller controls, each built on the WPF control that does
// that work.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Shows a value as a bar, built on WPF's ProgressBar.
    /// </summary>
    public class RadDataBar : System.Windows.Controls.ProgressBar
    {
        /// <summary>
        /// The brush of the bar; the ProgressBar's Foreground.
        /// </summary>
        public Brush ValueBrush
        {
            get { return Foreground; }
            set { Foreground = value; }
        }
    }

    /// <summary>
    /// Picks a color; SelectedColor holds it.
    /// </summary>
    public class RadColorEditor : Control
    {
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(RadColorEditor),
                new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }
    }

    /// <summary>
    /// A text box with suggestions, built on WPF's ComboBox in editable mode.
    /// </summary>
    public class RadAutoCompleteBox : ComboBox
    {
        public RadAutoCompleteBox()
        {
            IsEditable = true;
        }
    }

    /// <summary>
    /// Gives the texts of Telerik controls; a subclass overrides GetStringOverride to replace them.
    /// </summary>
    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; } = new LocalizationManager();

        public virtual string GetStringOverride(string key)
        {
            return null;
        }

        public string GetString(string key)
        {
            return GetStringOverride(key) ?? key;
        }
    }

    public static class TextSearch
    {
        /// <summary>
        /// How long typed characters keep adding to one search.
        /// </summary>
        public static System.TimeSpan AutoCompleteTimeout { get; set; } = System.TimeSpan.FromSeconds(1);
    }

    /// <summary>
    /// Decides which items of a RadComboBox match the typed text.
    /// </summary>
    public class ComboBoxFilteringBehavior
    {
        public RadComboBox ComboBox { get; set; }

        /// <summary>
        /// The indexes of the items whose text starts with the typed text, ignoring case.
        /// </summary>
        public virtual List<int> FindMatchingIndexes(string text)
        {
            var matches = new List<int>();
            if (ComboBox == null)
            {
                return matches;
            }

            for (int i = 0; i < ComboBox.Items.Count; i++)
            {
                string itemText = ComboBox.GetItemText(ComboBox.Items[i]);
                if (itemText != null && itemText.StartsWith(text ?? string.Empty, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    matches.Add(i);
                }
            }

            return matches;
        }

        /// <summary>
        /// The index among the matches whose text equals the typed text, or -1.
        /// </summary>
        public virtual int FindFullMatchIndex(ReadOnlyCollection<int> matchIndexes)
        {
            string text = ComboBox?.Text ?? string.Empty;
            foreach (int index in matchIndexes)
            {
                if (string.Equals(ComboBox.GetItemText(ComboBox.Items[index]), text, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return index;
                }
            }

            return -1;
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The grid that lays out the parts of a grid row.
    /// </summary>
    public class SelectiveScrollingGrid : Grid
    {
    }

    /// <summary>
    /// A text block that highlights HighlightText within its text.
    /// </summary>
    public class HighlightTextBlock : TextBlock
    {
        public static readonly DependencyProperty HighlightTextProperty =
            DependencyProperty.Register("HighlightText", typeof(string), typeof(HighlightTextBlock), new PropertyMetadata(null));

        public static readonly DependencyProperty HighlightBrushProperty =
            DependencyProperty.Register("HighlightBrush", typeof(Brush), typeof(HighlightTextBlock), new PropertyMetadata(null));

        public string HighlightText
        {
            get { return (string)GetValue(HighlightTextProperty); }
            set { SetValue(HighlightTextProperty, value); }
        }

        public Brush HighlightBrush
        {
            get { return (Brush)GetValue(HighlightBrushProperty); }
            set { SetValue(HighlightBrushProperty, value); }
        }
    }
}
