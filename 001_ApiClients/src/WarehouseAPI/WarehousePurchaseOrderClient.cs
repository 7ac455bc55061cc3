/*
 * Calls the warehouse service's purchasing, invoice and product endpoints under the WarehouseUrl
 * setting. Reads go through HelperMethods.ProcessResponseDTO and ConcludePurchaseOrder goes
 * through ProcessResponse, so these can throw on a failed status or on errors reported in the
 * body. AddInvoiceToPurchaseOrder reads the envelope itself and does not check the status.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Warehouse.Contracts.DTO;

namespace ApiClients.WarehouseAPI;

public class WarehousePurchaseOrderClient : IWarehousePurchaseOrderClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;
    private const string dateFormat = "yyyy-MM-dd";

    /// <summary>
    /// Case-insensitive so the envelope read in AddInvoiceToPurchaseOrder binds whatever property
    /// casing the service returns.
    /// </summary>
    private static JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = true };

    public WarehousePurchaseOrderClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        baseUrl = configuration["WarehouseUrl"];
    }
    public async Task<ResponseDTO<List<PurchaseOrderDTO>>> GetPurchaseOrdersWithInvoices(int wlOperator, int? supplier = null)
    {
        string uri = $"{baseUrl}v1/PurchaseInvoice?wlOperator={wlOperator}";
        // Example: wlOperator 5 and supplier 12 give v1/PurchaseInvoice?wlOperator=5&supplier=12;
        // with no supplier the filter is left out.
        if (supplier is not null)
            uri += $"&supplier={supplier.Value}";
        HttpResponseMessage response = await client.GetAsync(uri);
        return await HelperMethods.ProcessResponseDTO<List<PurchaseOrderDTO>>(response);
    }

    public async Task<ResponseDTO> ConcludePurchaseOrder(int wlOperator, int id)
    {
        string uri = $"{baseUrl}v1/Purchasing/ConcludeOrder?wloperator={wlOperator}&purchaseOrderId={id}";
        // The PUT has no body. ProcessResponse throws HttpRequestException on a non-success status
        // before it reads the reply.
        HttpResponseMessage response = await client.PutAsync(uri, null);
        return await HelperMethods.ProcessResponse(response);
    }

    public async Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperator)
    {
        string uri = $"{baseUrl}office/Product?wlOperator={wlOperator}";
        HttpResponseMessage response = await client.GetAsync(uri);
        return await HelperMethods.ProcessResponseDTO<List<ProductDTO>>(response);
    }

    public async Task<ResponseDTO> AddInvoiceToPurchaseOrder(int wlOperator, SupplierInvoiceDTO invoice)
    {
        string uri = $"{baseUrl}v1/PurchaseInvoice?wlOperator={wlOperator}";
        // The request is serialized with Newtonsoft.Json, while the reply is read with
        // System.Text.Json.
        var content = new StringContent(JsonConvert.SerializeObject(invoice), Encoding.UTF8, "application/json");
        HttpResponseMessage response = await client.PostAsync(uri, content);
        // Read whatever the status is, so the caller learns of a failure only through the
        // envelope's own fields.
        ResponseDTO result = await response.Content.ReadFromJsonAsync<ResponseDTO>(options);
        return result;
    }
}
