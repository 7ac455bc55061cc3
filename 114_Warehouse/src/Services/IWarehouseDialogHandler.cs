using System.Collections.Generic;
using Telerik.Windows.Controls;
using Warehouse.Contracts.DTO;
using WPFDialogs.DialogResults;

namespace Warehouse.Services
{
    /// <summary>
    /// Opens the warehouse dialogs; implemented by <see cref="WarehouseDialogHandler"/>.
    /// </summary>
    public interface IWarehouseDialogHandler
    {
        DialogResult CreateNewSupplierInvoice(int wlOperatorID, List<ProductDTO> products, PurchaseOrderDTO purchaseOrder, Theme telerikTheme, string title);
    }
}
