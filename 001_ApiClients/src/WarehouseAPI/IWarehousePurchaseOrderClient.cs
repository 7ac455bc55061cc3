using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Warehouse.Contracts.DTO;

namespace ApiClients.WarehouseAPI;

/// <summary>
/// Purchase orders of the warehouse service and the supplier invoices booked against them.
/// </summary>
public interface IWarehousePurchaseOrderClient
{
    Task<ResponseDTO<List<PurchaseOrderDTO>>> GetPurchaseOrdersWithInvoices(int wlOperator, int? supplier = null);
    Task<ResponseDTO> ConcludePurchaseOrder(int wlOperator, int id);
    Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperator);
    Task<ResponseDTO> AddInvoiceToPurchaseOrder(int wlOperator, SupplierInvoiceDTO invoice);
}
