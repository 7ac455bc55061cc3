/*
 * Checks PurchaseOrderService over the real WarehousePurchaseOrderClient, with the StandIn
 * answering reads from seeded purchase-invoice data and keeping the bodies of posts. Reads are
 * checked for the per-order figures the service derives from the invoices, and the post is checked
 * by reading back what the StandIn stored.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.WarehouseAPI;
using Enterprise.Tests.ServicesStandIn;
using Warehouse.Contracts.DTO;
using Warehouse.Services;
using Xunit;

namespace Enterprise.Tests.Warehouse
{
    /// <remarks>A failed purchase order read (only the errors passed on) needs a failed reply to a
    /// list, which the stand-in never gives.</remarks>
    public class WarehouseServiceTests : IDisposable
    {
        private const string PurchaseInvoices = "/warehouse/api/v1/PurchaseInvoice";
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        private PurchaseOrderService Service() =>
            new PurchaseOrderService(new WarehousePurchaseOrderClient(new HttpClient(), standIn.Configuration));

        [Fact]
        public async Task PurchaseOrdersAreWrappedWithTheirInvoiceTotals()
        {
            // Two invoices of 10 and 2.5 should give NumberOfInvoices 2 and InvoiceTotal 12.5.
            standIn.Seed(PurchaseInvoices, new { id = 5, invoices = new[] { new { invoiceAmount = 10m }, new { invoiceAmount = 2.5m } } });

            var res = await Service().GetPurchaseOrdersWithInvoices(1);

            var order = Assert.Single(res.Data);
            Assert.Equal((5, 2, 12.5m), (order.ID, order.NumberOfInvoices, order.InvoiceTotal));
        }

        [Fact]
        public async Task AProductWhoseInvoicedQuantityIsZeroStillLoadsWithAnAveragePriceOfZero()
        {
            // With quantity 0, dividing a total by the quantity would throw for decimal; the test
            // expects an average price of 0 and a loaded line instead.
            standIn.Seed(PurchaseInvoices, new { id = 5, invoices = new[] { new { invoiceLines = new[] { new { productID = 3, quantity = 0, unitPrice = 4m } } } } });

            var res = await Service().GetPurchaseOrdersWithInvoices(1);

            var line = Assert.Single(Assert.Single(res.Data).InvoiceLines);
            Assert.Equal((3, 0m), (line.ProductID, line.AveragePrice));
        }

        [Fact]
        public async Task AnInvoiceAddedToAPurchaseOrderReachesTheService()
        {
            // Nothing is seeded; the post alone must succeed.
            var res = await Service().AddInvoiceToPurchaseOrder(1, new SupplierInvoiceDTO { PurchaseOrderID = 5, InvoiceNumber = "F-1", InvoiceAmount = 12.5m });

            Assert.True(res.Success);
            var stored = Assert.Single(standIn.Stored(PurchaseInvoices));
            // Stored values are compared as text, so the integer id 5 reads back as "5"; the
            // PascalCase keys are the names the client sent.
            Assert.Equal(("F-1", "5"), (stored["InvoiceNumber"].ToString(), stored["PurchaseOrderID"].ToString()));
        }
    }
}
