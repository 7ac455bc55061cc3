using System.ComponentModel;
using Telerik.Pivot.Core;
using Telerik.WinControls.UI;

namespace elbeLix
{
    public partial class iPivotGrid
    {
        /// <summary>
        /// Adds this control's items at the end of the grid's context menu for the element that
        /// was right-clicked: "Convert Aggregate To" for an aggregate header, and "Custom
        /// Formatting" for an aggregate header or a value cell. Elsewhere neither is shown.
        /// </summary>
        private void DropDown_DropDownOpening(object sender, CancelEventArgs e)
        {
            RadDropDownMenu menu = sender as RadDropDownMenu;
            if (menu == null || radConvertAggregateMenuItem == null || radCustomFormattingMenuItem == null)
                return;

            menu.Items.Remove(radConvertAggregateMenuItem);
            menu.Items.Remove(radCustomFormattingMenuItem);

            bool onAggregateHeader = GetPropertyAggregateDescription(currrentPivotGroupElement) != null;
            bool onValueCell = currentPivotCellElement != null && currentPivotCellElement.AggregateDescription is PropertyAggregateDescription;
            if (onAggregateHeader)
                menu.Items.Add(radConvertAggregateMenuItem);
            if (onAggregateHeader || onValueCell)
                menu.Items.Add(radCustomFormattingMenuItem);
        }
    }
}
