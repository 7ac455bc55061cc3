/*
 * Forwards purchase-order requests for an operator id to the injected warehouse client and returns
 * its responses unchanged. The one exception is the list of purchase orders with invoices, whose
 * DTOs are wrapped in PurchaseOrder presentation models. A failed list response is turned into a
 * typed response that carries only the original errors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.WarehouseAPI;
using CommonDTO;
using Warehouse.Contracts.DTO;
using Warehouse.Presentations;

namespace Warehouse.Services
{
    public class PurchaseOrderService : IPurchaseOrderService
    {
        private readonly IWarehousePurchaseOrderClient client;

        public PurchaseOrderService(IWarehousePurchaseOrderClient client)
        {
            this.client = client;
        }

        public async Task<ResponseDTO> AddInvoiceToPurchaseOrder(int wlOperator, SupplierInvoiceDTO dto)
        {
            return await client.AddInvoiceToPurchaseOrder(wlOperator, dto);
        }

        public async Task<ResponseDTO> ConcludePurchaseOrder(int whitelabel, int id)
        {
            return await client.ConcludePurchaseOrder(whitelabel, id);
        }

        public async Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wloperatorId)
        {
            return await client.GetProducts(wloperatorId);
        }

        public async Task<ResponseDTO<List<PurchaseOrder>>> GetPurchaseOrdersWithInvoices(int wlOperator)
        {
            var pos = await client.GetPurchaseOrdersWithInvoices(wlOperator, null);
            // Returns before Data is read, so the mapping below runs only on a successful
            // response.
            if (!pos.Success) return GenerateErrors<List<PurchaseOrder>>(pos);

            // Each DTO becomes one PurchaseOrder, keeping the client's order and count.
            var models = pos.Data.Select(x => new PurchaseOrder(x)).ToList();

            return new ResponseDTO<List<PurchaseOrder>>(models);
        }

        /// <summary>
        /// Copies only the Errors of a response into a new ResponseDTO&lt;T&gt;, so a failure can
        /// be returned where a typed result is expected; no data is carried over.
        /// </summary>
        private ResponseDTO<T> GenerateErrors<T>(ResponseDTO resp)
        {
            return new ResponseDTO<T>(resp.Errors);
        }
    }
}
