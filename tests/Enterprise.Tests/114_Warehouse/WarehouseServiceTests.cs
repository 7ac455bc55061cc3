using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.WarehouseAPI;
using CommonDTO;
using Warehouse.Contracts.DTO;
using Warehouse.Services;
using Xunit;

namespace Enterprise.Tests.Warehouse
{
    /// <summary>The purchase order client kept in memory; Refuse makes every call fail.</summary>
    internal class PurchaseOrderClientFake : IWarehousePurchaseOrderClient
    {
        public List<PurchaseOrderDTO> Orders { get; } = new();
        public bool Refuse { get; set; }

        public Task<ResponseDTO<List<PurchaseOrderDTO>>> GetPurchaseOrdersWithInvoices(int wlOperator, int? supplier = null) =>
            Task.FromResult(Refuse
                ? new ResponseDTO<List<PurchaseOrderDTO>>(new List<ErrorDTO> { new ErrorDTO { ErrorCode = 7, Message = "down" } })
                : new ResponseDTO<List<PurchaseOrderDTO>>(Orders));

        public Task<ResponseDTO> ConcludePurchaseOrder(int wlOperator, int id) => throw new NotSupportedException();
        public Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperator) => throw new NotSupportedException();
        public Task<ResponseDTO> AddInvoiceToPurchaseOrder(int wlOperator, SupplierInvoiceDTO invoice) => throw new NotSupportedException();
    }

    public class WarehouseServiceTests
    {
        [Fact]
        public async Task PurchaseOrdersAreWrappedWithTheirInvoiceTotals()
        {
            var client = new PurchaseOrderClientFake();
            client.Orders.Add(new PurchaseOrderDTO
            {
                Id = 5,
                Invoices = new List<SupplierInvoiceDTO> { new SupplierInvoiceDTO { InvoiceAmount = 10m }, new SupplierInvoiceDTO { InvoiceAmount = 2.5m } }
            });

            var res = await new PurchaseOrderService(client).GetPurchaseOrdersWithInvoices(1);

            var order = Assert.Single(res.Data);
            Assert.Equal(5, order.ID);
            Assert.Equal(2, order.NumberOfInvoices);
            Assert.Equal(12.5m, order.InvoiceTotal);
        }

        [Fact]
        public async Task FailedPurchaseOrderCallPassesOnlyTheErrors()
        {
            var client = new PurchaseOrderClientFake { Refuse = true };

            var res = await new PurchaseOrderService(client).GetPurchaseOrdersWithInvoices(1);

            Assert.False(res.Success);
            Assert.Null(res.Data);
            Assert.Equal(7, res.Errors.Single().ErrorCode);
        }
    }
}
