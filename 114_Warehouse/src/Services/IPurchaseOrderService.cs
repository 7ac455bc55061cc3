using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using Warehouse.Contracts.DTO;
using Warehouse.Presentations;

namespace Warehouse.Services
{
    /// <summary>
    /// Purchase order calls used by the invoice list and the create invoice dialog; implemented by
    /// <see cref="PurchaseOrderService"/>.
    /// </summary>
    public interface IPurchaseOrderService
    {
        Task<ResponseDTO> AddInvoiceToPurchaseOrder(int wlOperator, SupplierInvoiceDTO dto);
        Task<ResponseDTO> ConcludePurchaseOrder(int whitelabel, int id);
        Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wloperatorId);
        Task<ResponseDTO<List<PurchaseOrder>>> GetPurchaseOrdersWithInvoices(int wlOperator);
    }
}
