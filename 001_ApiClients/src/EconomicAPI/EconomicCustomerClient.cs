/*
 * Wraps the customer endpoints of the Economic service: reading a customer, its contacts and its
 * invoices, and creating or editing customers and contacts. Reads use GET, and writes serialize
 * the model to JSON and send it by PUT or POST. Each method reads the body into a ResponseDTO
 * without checking the HTTP status, so a reply that is not JSON makes deserialization throw.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.Enums;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;

namespace ApiClients.EconomicAPI
{
    public class EconomicCustomerClient : IEconomicCustomerClient
    {
        private readonly HttpClient httpClient;
        /// <summary>
        /// Root URL of the Economic service, taken from the EconomicAPI setting; paths are appended
        /// directly, so it needs a trailing slash.
        /// </summary>
        private string apiUrl;

        public EconomicCustomerClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            apiUrl = configuration["EconomicAPI"];
        }

        public async Task<ResponseDTO<EconomicCustomer>> EditeCustomer(int wl, EconomicCustomer customer)
        {
            // Default JsonSerializer options are used here, so property names go out in their C#
            // casing, while ReadFromJsonAsync below uses web defaults that match names
            // case-insensitively.
            var myContent = JsonSerializer.Serialize(customer);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            // ByteArrayContent carries no media type of its own, so application/json is set here
            // for the service to bind the body as JSON.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var requestUri = $"{apiUrl}Customer/EditeCustomer/{wl}";
            var request = new HttpRequestMessage(HttpMethod.Put, requestUri);
            request.Content = byteContent;

            // SendAsync is used because the body is attached to a hand-built request message, and
            // the status code is not checked before the body is read.
            var response = await httpClient.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicCustomer>>();
        }

        public async Task<ResponseDTO<EconomicCustomer>> GetCustomer(int wl, int customerNumber)
        {
            // The operator id comes first and the customer number second in this route.
            var response = await httpClient.GetAsync($"{apiUrl}Customer/{wl}/{customerNumber}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicCustomer>>();
        }

        public async Task<ResponseDTO<List<EconomicCustomerContact>>> GetCustomerContacts(int wl, int customerNumber)
        {
            var response = await httpClient.GetAsync($"{apiUrl}Customer/{wl}/{customerNumber}/contacts");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicCustomerContact>>>();
        }

        public async Task<ResponseDTO<List<EconomicInvoice>>> GetCustomerInvoice(int wl, int customerNumber, InvoiceSearch invoiceSearch = InvoiceSearch.idCustomer)
        {
            // The enum is written by its name, not its number, so the default sends
            // invoiceSearch=idCustomer; this route sits under Invoices rather than Customer.
            var response = await httpClient.GetAsync($"{apiUrl}Invoices/{wl}/{customerNumber}/invoice?invoiceSearch={invoiceSearch}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EconomicInvoice>>>();
        }

        public async Task<ResponseDTO<EconomicCustomer>> PostCustomer(int wl, EconomicCustomer customer)
        {
            var myContent = JsonSerializer.Serialize(customer);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var requestUri = $"{apiUrl}Customer/PostCustomer/{wl}";
            var request = new HttpRequestMessage(HttpMethod.Post, requestUri);
            request.Content = byteContent;

            var response = await httpClient.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicCustomer>>();
        }

        public async Task<ResponseDTO<EconomicCustomerContact>> PostCustomerContacts(int wl, int customerNumber, EconomicCustomerContact customerContact)
        {
            var myContent = JsonSerializer.Serialize(customerContact);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Unlike the other customer routes, the customer number comes before the operator id
            // here.
            var requestUri = $"{apiUrl}Customer/PostCustomerContacts/{customerNumber}/{wl}";
            var request = new HttpRequestMessage(HttpMethod.Post, requestUri);
            request.Content = byteContent;

            var response = await httpClient.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EconomicCustomerContact>>();
        }
    }
}
