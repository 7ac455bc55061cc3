/*
 * Telerik grid column whose cell text and edit permission come from delegates over rows of type T.
 * With DisplayText set and a row of type T, the delegate's text fills a TextBlock. With ReadOnly
 * set and returning true, no edit element is offered. Rows of other types, unset delegates and
 * null text fall back to the base column.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Mobiles.Presentation;

namespace Mobiles.Controls
{
    public class CustomTextColumn<T> : Telerik.Windows.Controls.GridViewDataColumn
    {
        public CustomTextColumn()
        {
        }

        public CustomTextColumn(Func<T, string> displayText)
        {
            DisplayText = displayText;
        }
        public CustomTextColumn(Func<T, string> displayText, Func<T, bool> readOnly)
        {
            ReadOnly = readOnly;
            DisplayText = displayText;
        }

        public Func<T, bool> ReadOnly { get; set; } = null;
        public Func<T, string> DisplayText { set; get; } = null;
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            if (dataItem is Mobile mobile)
            {
                Debug.WriteLine($"limit: {mobile.Invoice.RoamingLimit}");
            }
            if (DisplayText != null && dataItem is T data)
            {
                string text = DisplayText(data);
                // A null text means no override, so the base column builds the cell as usual.
                if (text != null)
                {
                    // Reuses the cell's existing TextBlock content when there is one instead of
                    // creating a new element each time.
                    if (cell?.Content is not TextBlock textBlock)
                    {
                        textBlock = new TextBlock();
                    }
                    textBlock.Text = text;
                    return textBlock;
                }
            }
            return base.CreateCellElement(cell, dataItem);
        }
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            if (ReadOnly != null && dataItem is T data && ReadOnly(data))
                return null;
            return base.CreateCellEditElement(cell, dataItem);
        }
    }
}
