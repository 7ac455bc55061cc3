/*
 * Covers invoice work on the Economic service: delete, edit, post a full invoice, create one from
 * company and invoice numbers, fetch a PDF and list unpaid invoices. Request bodies are an
 * InvoiceDTO serialized to UTF-8 JSON, and replies are read as JSON into ResponseDTO wrappers
 * regardless of the status code.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using Economics.Contracts.Enums;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;

namespace ApiClients.EconomicAPI
{
    public class EconomicInvoiceClient : IEconomicInvoiceClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;
        public EconomicInvoiceClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            apiUrl = configuration["EconomicAPI"];

        }

        /// <summary>
        /// The parameters come as invoice number then operator, the reverse of the other methods;
        /// the route has no Invoices prefix and labels each value with a literal segment.
        /// </summary>
        public async Task<ResponseDTO> DeleteInvoice(int invoiceNumber, int wl)
        {
            var response = await httpClient.DeleteAsync($"{apiUrl}DeleteInvoice/id/{invoiceNumber}/wl/{wl}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO<InvoiceDTO>> EditInvoice(InvoiceDTO invoice, int wl)
        {
            // Default serializer options keep C# property casing in the request body.
            var myContent = JsonSerializer.Serialize(invoice);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            // This is set explicitly because ByteArrayContent has no media type and the service
            // must see JSON.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var requestUri = $"{apiUrl}Invoices/EditInvoice/wl/{wl}";
            var request = new HttpRequestMessage(HttpMethod.Put, requestUri);
            request.Content = byteContent;

            var response = await httpClient.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<InvoiceDTO>>();
        }

        public async Task<ResponseDTO<byte[]?>> GetEconomicInvoicePdf(int wl, int invoiceNumber, InvoiceSearch invoiceSearch = InvoiceSearch.idCustomer)
        {
            var response = await httpClient.GetAsync($"{apiUrl}Invoices/{wl}/EconomicInvoicePdf/{invoiceNumber}?invoiceSearch={invoiceSearch}");
            // The PDF bytes arrive inside the JSON wrapper, and System.Text.Json decodes a byte
            // array from a base64 string.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<byte[]?>>();
        }

        public async Task<ResponseDTO<List<EconomicInvoice>?>> GetUnpaidInvoice(int wl, int companyId)
        {
            var response = await httpClient.GetAsync($"{apiUrl}Invoices/{wl}/GetUnpaidInvoices/{companyId}");
            // The reply is deserialized into the non-nullable list type; the nullable annotation
            // on the return type does not change the runtime type, so the result converts
            // directly.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicInvoice>>>();
        }

        public async Task<ResponseDTO<InvoiceDTO>> PostInvoice(InvoiceDTO invoice)
        {
            var myContent = JsonSerializer.Serialize(invoice);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Posting to the bare Invoices root sends the whole invoice in the body, whereas
            // CreateInvoice below sends only identifiers in the path.
            var requestUri = $"{apiUrl}Invoices";
            var request = new HttpRequestMessage(HttpMethod.Post, requestUri);
            request.Content = byteContent;

            var response = await httpClient.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<InvoiceDTO>>();
        }

        public async Task<ResponseDTO<InvoiceDTO?>> CreateInvoice(int wl, int companyId, int invoiceNumber)
        {
            var requestUri = $"{apiUrl}Invoices/{wl}/{companyId}/{invoiceNumber}";
            // No content is attached, so the operator, company and invoice number in the path make
            // up the whole request.
            var request = new HttpRequestMessage(HttpMethod.Post, requestUri);

            var response = await httpClient.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<InvoiceDTO>>();
        }
    }
}
