/*
 * Asks the reseller API to invoice a company by posting the request DTO as JSON to Invoices, and
 * returns the decoded response envelope.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using CashReseller.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;

namespace Reseller.Repositories
{
    public class InvoiceRepository : IInvoiceRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public InvoiceRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["ResellerAPI"];
        }

        public async Task<ResponseDTO> InvoiceCompany(CreateInvoiceRequestDTO request)
        {
            var json = JsonSerializer.Serialize(request);
            // StringContent sets the content type to application/json with a UTF-8 charset,
            // matching the encoding used for the body.
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            // apiUrl must end in a slash for "Invoices" to join into a valid path.
            var response = await client.PostAsync(apiUrl + "Invoices", content);

            var result = await response.Content.ReadFromJsonAsync<ResponseDTO>();

            return result;
        }
    }
}
