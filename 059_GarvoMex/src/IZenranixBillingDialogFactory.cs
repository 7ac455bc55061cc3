/*
 * Declares one call that shows the product mapping dialog for a mapping. It takes operator and
 * product lists, a Telerik theme and a title, and returns a DialogResult.
 */
using System.Collections.Generic;
using GarvoMex.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace GarvoMex
{
    public interface IZenranixBillingDialogFactory
    {
        DialogResult<ZenranixProductMapping> ShowProductMappingDialog(ZenranixProductMapping newValue, List<Models.Item> wlOperators, List<Models.Item> products, Theme telerikTheme, string title);
    }
}
