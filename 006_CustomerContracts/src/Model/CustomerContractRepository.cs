/*
 * Client for a remote REST API that reads and changes customer contracts, products, price lists,
 * support data and communication areas. Each method builds a URL by putting a path after the base
 * `url`, sends it through the shared `Client`, and decodes a `ResponseDTO` envelope. Failures are
 * reported in three ways: the list and detail reads throw an `Exception`, `GetContract` returns
 * null, and the rest hand the envelope back for the caller to check. Request bodies are serialized
 * with Newtonsoft into UTF-8 JSON. Some responses go through the base `GetResponse`, and others
 * are read directly with `ReadFromJsonAsync`.
 */
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Interfaces.Repositories;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
namespace CustomerContracts.Model
{
    public class CustomerContractRepository : CustomerContractApi, ICustomerContractRepository
    {
        /// <summary>
        /// Both arguments go straight to the base class, which holds the `Client` and `url` used by
        /// every call. `url` is put directly before paths such as "Contracts/", so it must end with
        /// a slash.
        /// </summary>
        public CustomerContractRepository(HttpClient client, IConfiguration configuration) : base(client, configuration)
        {
        }
        public async Task<CustomerContractListDTO> GetContracts(int companyId)
        {
            HttpResponseMessage response = await this.Client.GetAsync(string.Format("{0}Contracts/{1}", this.url, companyId));
            ResponseDTO<CustomerContractListDTO> result = await this.GetResponse<CustomerContractListDTO>(response);
            if (result.Success)
            {
                return result.Data;
            }
            // If `Errors` is null or empty, the message names the failed read and the status code;
            // otherwise only the first server error message is used. For example, with no errors
            // and a 404, the message reads "Failed to get Contracts.", a blank line, then
            // "StatusCode: NotFound", because the status enum formats as its name.
            string error = (result.Errors == null ? 0 : (result.Errors.Any<ErrorDTO>() ? 1 : 0)) == 0 ? string.Format("Failed to get Contracts.\r\n\r\nStatusCode: {0}", response.StatusCode) : result.Errors.First<ErrorDTO>().Message;
            throw new Exception(error);
        }
        public async Task<List<Product>> GetProducts(int wloperatorId)
        {
            HttpResponseMessage response = await this.Client.GetAsync(string.Format("{0}Products/list/{1}", this.url, wloperatorId));
            ResponseDTO<List<Product>> result = await this.GetResponse<List<Product>>(response);
            if (result.Success)
            {
                return result.Data;
            }
            string error = (result.Errors == null ? 0 : (result.Errors.Any<ErrorDTO>() ? 1 : 0)) == 0 ? string.Format("Failed to get Products.\r\n\r\nStatusCode: {0}", response.StatusCode) : result.Errors.First<ErrorDTO>().Message;
            throw new Exception(error);
        }
        public async Task<ProductDTO> GetProductDetails(int productId, int companyId)
        {
            // The product id comes before the company id in the path, which is the reverse of the
            // parameter order used elsewhere in this class.
            HttpResponseMessage response = await this.Client.GetAsync(string.Format("{0}Products/{1}/{2}", this.url, productId, companyId));
            ResponseDTO<ProductDTO> result = await this.GetResponse<ProductDTO>(response);
            if (result.Success)
            {
                return result.Data;
            }
            string error = (result.Errors == null ? 0 : (result.Errors.Any<ErrorDTO>() ? 1 : 0)) == 0 ? string.Format("Failed to get Products.\r\n\r\nStatusCode: {0}", response.StatusCode) : result.Errors.First<ErrorDTO>().Message;
            throw new Exception(error);
        }
        public async Task<ContractDataDTO> GetContractData(int wloperatorId)
        {
            HttpResponseMessage response = await this.Client.GetAsync(string.Format("{0}Contracts/ContractData/{1}", this.url, wloperatorId));
            ResponseDTO<ContractDataDTO> result = await this.GetResponse<ContractDataDTO>(response);
            if (result.Success)
            {
                return result.Data;
            }
            string error = (result.Errors == null ? 0 : (result.Errors.Any<ErrorDTO>() ? 1 : 0)) == 0 ? string.Format("Failed to get ContractData.\r\n\r\nStatusCode: {0}", response.StatusCode) : result.Errors.First<ErrorDTO>().Message;
            throw new Exception(error);
        }
        public async Task<CommonDTO.ResponseDTO<CustomerContracts.Model.Product>> UpdateProduct(ProductDTO product, int companyId)
        {
            // The DTO is serialized and sent as UTF-8 bytes with an explicit JSON content type.
            // The same steps build the bodies for `UpdateProducts`, `CreateContract` and
            // `UpdateContract`.
            string myContent = JsonConvert.SerializeObject(product);
            byte[] buffer = Encoding.UTF8.GetBytes(myContent);
            ByteArrayContent byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // The company goes in the path and the product goes in the body. The envelope is
            // returned without any check, so the caller must read `Success` and `Errors`.
            HttpResponseMessage response = await this.Client.PutAsync(string.Format("{0}Products/{1}", this.url, companyId), byteContent);
            return await this.GetResponse<Product>(response);
        }
        public async Task<ResponseDTO> ChangeCompanyOnContract(int companyId, int id, int newCompanyId)
        {
            // This request has no body; all three ids travel in the path and the query string.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, string.Format("{0}Contracts/{1}/{2}?newCompanyId={3}", this.url, companyId, id, newCompanyId));
            HttpResponseMessage response = await this.Client.SendAsync(request);
            // The body is decoded by `ReadFromJsonAsync` (System.Text.Json) rather than the base
            // `GetResponse`. The result is whatever envelope the server wrote, whatever the status
            // code.
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        public async Task<CommonDTO.ResponseDTO<List<Product>>> UpdateProducts(List<ProductDTO> products)
        {
            string myContent = JsonConvert.SerializeObject(products);
            byte[] buffer = Encoding.UTF8.GetBytes(myContent);
            ByteArrayContent byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // The whole list is sent in one PUT to the Bulk path, not as one request per product.
            HttpResponseMessage response = await this.Client.PutAsync(this.url + "Products/Bulk", byteContent);
            return await this.GetResponse<List<Product>>(response);
        }
        public async Task<List<Contract>> GetContracts(int company, int? id)
        {
            string uri = string.Format("{0}Contracts/{1}", this.url, company);
            // With `id` null, company 7 gives "Contracts/7"; with `id` 12 it gives
            // "Contracts/7/12". A one-argument call resolves to the other `GetContracts`, which
            // returns a `CustomerContractListDTO` instead.
            if (id.HasValue)
                uri = string.Format("{0}Contracts/{1}/{2}", this.url, company, id.Value);
            HttpResponseMessage response = await this.Client.GetAsync(uri);
            ResponseDTO<List<Contract>> result = await this.GetResponse<List<Contract>>(response);
            if (result.Success)
                return result.Data;
            string error = (result.Errors == null ? 0 : (result.Errors.Any<ErrorDTO>() ? 1 : 0)) == 0 ? string.Format("Failed to get Contracts.\r\n\r\nStatusCode: {0}", response.StatusCode) : result.Errors.First<ErrorDTO>().Message;
            throw new Exception(error);
        }
        public async Task<Contract> GetContract(int company, int orderId)
        {
            string uri = string.Format("{0}Contracts/Order/{1}/{2}", this.url, company, orderId);
            ResponseDTO<Contract> result = await this.GetResponse<Contract>(await this.Client.GetAsync(uri));
            // Unlike the other reads, a failure here yields null rather than an exception, so
            // callers must check for null.
            return result.Success ? result.Data : null;
        }
        public async Task<ResponseDTO<Contract>> CreateContract(CustomerContracts.Contracts.DTOs.CustomerContractDTO contract)
        {
            string myContent = JsonConvert.SerializeObject(contract);
            byte[] buffer = Encoding.UTF8.GetBytes(myContent);
            ByteArrayContent byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await this.Client.PostAsync(this.url + "Contracts", byteContent);
            return await this.GetResponse<Contract>(response);
        }
        public async Task<ResponseDTO<Contract>> UpdateContract(CustomerContracts.Contracts.DTOs.CustomerContractDTO contract)
        {
            string myContent = JsonConvert.SerializeObject(contract);
            byte[] buffer = Encoding.UTF8.GetBytes(myContent);
            ByteArrayContent byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await this.Client.PutAsync(this.url + "Contracts", byteContent);
            return await this.GetResponse<Contract>(response);
        }
        public async Task<ResponseDTO<MemoryStream>> ExportPrices(int wlOperatorId, FileType fileType)
        {
            // `fileType` is sent as its integer value, not its name.
            string requestUri = string.Format("{0}PriceLists/{1}/Export?fileType={2}", this.url, wlOperatorId, (int) fileType);
            HttpResponseMessage response = await this.Client.GetAsync(requestUri);
            // On a non-success status the body is taken as a JSON envelope that carries the error.
            if (!response.IsSuccessStatusCode)
                return await response.Content.ReadFromJsonAsync<ResponseDTO<MemoryStream>>();
            // The MemoryStream inside the returned ResponseDTO is left open and rewound to the
            // start. The caller owns it and should dispose it.
            MemoryStream stream = new MemoryStream();
            await response.Content.CopyToAsync(stream);
            // `CopyToAsync` leaves the position at the end, so without this rewind a caller
            // reading the stream would get nothing.
            stream.Position = 0;
            return new ResponseDTO<MemoryStream>(stream);
        }
        public async Task<ResponseDTO> ImportPrices(int wlOperatorId, string file)
        {
            string requestUri = string.Format("{0}PriceLists/{1}/Import", this.url, wlOperatorId);
            // `File.OpenRead` throws if the path does not exist or cannot be read, before any
            // request is sent.
            FileStream stream = File.OpenRead(file);
            MultipartFormDataContent content = new MultipartFormDataContent();
            // The upload goes in form field "file" under the bare file name; `Path.GetFileName`
            // removes the directory.
            content.Add(new StreamContent(stream), "file", Path.GetFileName(file));
            HttpResponseMessage result = await this.Client.PostAsync(requestUri, content);
            // The file handle is closed only after the upload has completed and the response has
            // arrived.
            stream.Close();
            return await this.GetResponse(result);
        }
        public async Task<ResponseDTO<CustomerContracts.Contracts.DTOs.SupportDataDTO>> GetSupportData(int companyId)
        {
            HttpResponseMessage response = await this.Client.GetAsync(string.Format("{0}SupportData/{1}", this.url, companyId));
            return await this.GetResponse<CustomerContracts.Contracts.DTOs.SupportDataDTO>(response);
        }
        public async Task<ResponseDTO> ConfirmContract(int companyId, int orderId)
        {
            string uri = string.Format("{0}Contracts/{1}/{2}/Confirm", this.url, companyId, orderId);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, uri);
            HttpResponseMessage response = await this.Client.SendAsync(request);
            return await this.GetResponse(response);
        }
        public async Task<ResponseDTO<List<CustomerContracts.Contracts.DTOs.ProductPriceDTO>>> GetProductPrices(int companyId)
        {
            var response = await this.Client.GetAsync(string.Format("{0}PriceLists/{1}", this.url, companyId));
            // This response is read directly without `GetResponse`, so a failed call returns
            // whatever envelope the server sent.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomerContracts.Contracts.DTOs.ProductPriceDTO>>>();
        }
        public async Task<ResponseDTO<List<CustomerContracts.Contracts.DTOs.CustomerContractDTO>>> GetAllContracts(int wlOperatorId, int? companyId, ContractStatus? contractStatus)
        {
            // Null arguments format as empty strings. For example, operator 3 with no company and
            // no status gives "Contracts/3/All?companyId=&contractStatus=". A status is sent as
            // its enum name, unlike the numeric `fileType` in `ExportPrices`.
            string requestUrl = string.Format("{0}Contracts/{1}/All?companyId={2}&contractStatus={3}", this.url, wlOperatorId, companyId, contractStatus);
            HttpResponseMessage response = await this.Client.GetAsync(requestUrl);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomerContracts.Contracts.DTOs.CustomerContractDTO>>>();
        }
        public async Task<ResponseDTO<List<CustomerContracts.Contracts.DTOs.CustomerContractDTO>>> GetMainActiveContracts(int companyId)
        {
            string requestUrl = string.Format("{0}Contracts/{1}/MainActive", this.url, companyId);
            HttpResponseMessage response = await this.Client.GetAsync(requestUrl);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomerContracts.Contracts.DTOs.CustomerContractDTO>>>();
        }
        public async Task<ResponseDTO> SetExtensionDate(int companyId, int contractId, DateTime? extensionDate)
        {
            string uri = string.Format("{0}Contracts/{1}/{2}/SetExtension", this.url, companyId, contractId);
            // Only the date part is sent, as year-month-day. With no date, the query string is
            // left off entirely.
            if (extensionDate.HasValue)
                uri = uri + "?extensionDate=" + extensionDate.Value.ToString("yyyy-MM-dd");
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, uri);
            HttpResponseMessage response = await this.Client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        public async Task<ResponseDTO> SetExpiredDate(int companyId, int contractId, DateTime? expiredDate)
        {
            string uri = string.Format("{0}Contracts/{1}/{2}/SetExpired", this.url, companyId, contractId);
            // This follows the same rule as `SetExtensionDate`: the date part only, or no query at
            // all.
            if (expiredDate.HasValue)
                uri = uri + "?expiredDate=" + expiredDate.Value.ToString("yyyy-MM-dd");
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, uri);
            HttpResponseMessage response = await this.Client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        public async Task<ResponseDTO> DeleteCommunicationArea(int communicationAreaId)
        {
            string uri = this.url + "CommunicationAreas";
            Dictionary<string, string> parms = new Dictionary<string, string>();
            parms.Add("communicationAreaId", communicationAreaId.ToString());
            // `AddQueryString` appends the URL-encoded pair, so id 42 gives
            // "CommunicationAreas?communicationAreaId=42".
            uri = QueryHelpers.AddQueryString(uri, parms);
            HttpRequestMessage requst = new HttpRequestMessage(HttpMethod.Delete, uri);
            HttpResponseMessage response = await this.Client.SendAsync(requst);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
