/*
 * Telerik grid data column that can edit through its own binding and highlights displayed text.
 * When DataEditBinding is set, SetBinding replaces whatever the base put on the editor's text
 * property. Each display cell that is a HighlightTextBlock turns extra bold when its highlight
 * text occurs in the cell text.
 */
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Mobiles.Controls
{
    public class CustomPropertyEditColumn : GridViewDataColumn
    {
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            var element = base.CreateCellEditElement(cell, dataItem);

            if (DataEditBinding != null)
            {
                element.SetBinding(TextBox.TextProperty, DataEditBinding);
            }

            return element;
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var element = base.CreateCellElement(cell, dataItem);
            if (element is HighlightTextBlock highlight)
            {
                highlight.DataContext = dataItem;
                // Copies the text produced by the base TextBlock text property into the control's
                // Text before matching.
                highlight.Text = highlight.GetValue(TextBlock.TextProperty).ToString();
                highlight.HighlightBrush = Brushes.DarkGreen;
                // The match is ordinal and case-sensitive, and a blank highlight text always gives
                // normal weight; for example, highlight "07" in "0701" gives ExtraBold.
                if (!string.IsNullOrWhiteSpace(highlight.HighlightText) && highlight.Text.Contains(highlight.HighlightText))
                {
                    highlight.FontWeight = FontWeights.ExtraBold;
                }
                else
                {
                    highlight.FontWeight = FontWeights.Normal;
                }
            }

            return element;
        }

        public virtual Binding DataEditBinding { get; set; }
    }
}
