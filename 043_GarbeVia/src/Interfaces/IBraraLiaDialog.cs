using GarbeVia.Models;
using GarbeVia.Presentations;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;

namespace GarbeVia.Interfaces;

/// <summary>
/// Opens the modal detail dialogs of the distributor screens; each returns the dialog outcome with
/// the row it showed.
/// </summary>
public interface IBraraLiaDialog
{
    DialogResult<CustomerSubscription> ShowCustomerSubscriptionDetail(CustomerSubscription value, Theme telerikTheme, string title);

    /// <summary>
    /// The two lists are the own products and the distributor products the row can be mapped to.
    /// </summary>
    DialogResult<ProductCloudFactoryMapping> ShowProductCloudFactoryMappingDetail(ProductCloudFactoryMapping value, List<Item> products, List<Item> cfProducts, Theme telerikTheme, string title);
}
