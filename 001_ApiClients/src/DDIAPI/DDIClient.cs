/*
 * Manages a company's DDI records through the gateway's /DDI/v1/DDIs routes: fetching one or all,
 * paged history, create, update, delete, moving a set of DDIs, and a per-company
 * ShowHiddenNumbersOff call. The two nested classes are the wire shapes for a DDI record and a
 * history row. Each method builds an HttpRequestMessage against officeGatewayDDIUrl, sends it and
 * reads the body into a ResponseDTO or PagedResponseDTO without inspecting the HTTP status, so
 * success has to be read from the envelope. Write calls serialize their payload with
 * System.Text.Json into a byte body labelled application/json.
 */
namespace ApiClients.DDIAPI
{
    using CommonDTO;
    using Microsoft.Extensions.Configuration;
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Net.Http.Json;
    using System.Text.Json;
    using System.Threading.Tasks;

    public class DDIClient : IDDIClient
    {
        /// <summary>
        /// Mirrors one DDI row as the gateway sends and receives it. Nullable members allow fields
        /// left unset, while Id, Company, ListedNumber and Monitor always carry a value and default
        /// to 0 or false when absent from the JSON.
        /// </summary>
        public class DDIDTO
        {
            public int Id { set; get; }
            public int Company { set; get; }
            public string Number { set; get; }
            public string Extension { set; get; }
            public DateTime? StartDate { set; get; }
            public bool ListedNumber { set; get; }
            public int? ListedCompany { set; get; }
            public int? InvoiceCompanyId { set; get; }
            public int? LocationId { set; get; }
            public int? DepartmentId { get; set; }
            public string UserName { set; get; }
            public string Password { set; get; }
            public string Host { set; get; }
            public int? Port { set; get; }
            public bool? SYSAZA { set; get; }
            public DateTime? Closed { set; get; }
            public string Notes { set; get; }
            public string PortType { set; get; }
            public DateTime? PortDate { set; get; }
            public DateTime? PortDateWish { set; get; }
            public string DDINumbers { set; get; }
            public string OverwriteExtension { set; get; }
            public string UnavailExtension { set; get; }
            public string ShowName { set; get; }
            public string RingtoneURL { set; get; }
            public string TrunkType { set; get; }
            public bool? Register { set; get; }
            public bool? Night { set; get; }
            public bool? IsDefaultTrunk { set; get; }
            public string DDIOverflow { set; get; }
            public string CID { set; get; }
            public string Trunkname { set; get; }
            public bool? IsHostValid { set; get; }
            public string HostIP { set; get; }
            public bool Monitor { set; get; }
            public bool? ShowHiddenNumber { set; get; }
            public bool? DtmfInfo { set; get; }
            public int? EmployeeId { set; get; }
            public int? PortingStatusId { set; get; }
            public string PilotNumber { set; get; }
            public int? LimitInboundLines { set; get; }
            public string E164Number { set; get; }
            public DateTime? InvoiceDate { set; get; }
            public DateTime? CostClosedDate { set; get; }
            public DateTime? InvoiceClosedDate { set; get; }
            public DateTime? Created { set; get; }
            public string CreatedUser { set; get; }
            public DateTime? LastEdit { set; get; }
            public string LastEditUser { set; get; }
        }
        /// <summary>
        /// Shape of one entry returned by GetDDIHistory, holding old and new values as strings next
        /// to the table, column and row they belong to.
        /// </summary>
        public class DDIHistoryDTO
        {
            public int ID { get; set; }
            public int? WLOperatorID { get; set; }
            public int? Company { get; set; }
            public string TableName { get; set; }
            public string ColumnName { get; set; }
            public string Identifier { get; set; }
            public string Event { get; set; }
            public string OldValue { get; set; }
            public string NewValue { get; set; }
            public DateTime? Lastedit { get; set; }
            public string LastEditUser { get; set; }
            public int? TableRowID { get; set; }
        }

        private readonly HttpClient httpClient;
        private readonly string officeGatewayDDIUrl;
        public DDIClient(HttpClient httpClient, IConfiguration config)
        {
            this.httpClient = httpClient;
            this.officeGatewayDDIUrl = config["jalvanoGatewayUrl"] + "/DDI/v1/DDIs";
        }
        public async Task<ResponseDTO<DDIDTO>> GetDDI(int companyID, int ddiID)
        {
            // Company 7 and DDI 15 give '.../DDIs/7/15'.
            var requestURI = $"{officeGatewayDDIUrl}/{companyID}/{ddiID}";
            var request = new HttpRequestMessage(HttpMethod.Get, requestURI);
            var res = await httpClient.SendAsync(request);
            var response = await res.Content.ReadFromJsonAsync<ResponseDTO<DDIDTO>>();
            return response;
        }

        public async Task<ResponseDTO<List<DDIDTO>>> GetDDIs(int companyID)
        {
            // With no DDI id, the route returns the company's DDIs as a list inside one
            // ResponseDTO.
            var requestURI = $"{officeGatewayDDIUrl}/{companyID}";
            var request = new HttpRequestMessage(HttpMethod.Get, requestURI);
            var res = await httpClient.SendAsync(request);
            var response = await res.Content.ReadFromJsonAsync<ResponseDTO<List<DDIDTO>>>();
            return response;
        }

        public async Task<PagedResponseDTO<List<DDIHistoryDTO>>> GetDDIHistory(int companyID, int ddiID, int pageNumber = -1, int pageSize = -1)
        {
            var requestURI = $"{officeGatewayDDIUrl}/{companyID}/{ddiID}/history";

            // Paging is added only when both values are positive. Page 2 with size 50 appends
            // '?pageNumber=2&pageSize=50', while the -1 defaults, or a mix such as page 2 with
            // size 0, request '.../history' with no query at all.
            if (pageNumber > 0 && pageSize > 0)
            {
                requestURI += $"?pageNumber={pageNumber}&pageSize={pageSize}";
            }
            var request = new HttpRequestMessage(HttpMethod.Get, requestURI);
            var res = await httpClient.SendAsync(request);
            var response = await res.Content.ReadFromJsonAsync<PagedResponseDTO<List<DDIHistoryDTO>>>();
            return response;
        }

        public async Task<ResponseDTO<DDIDTO>> CreateDDI(DDIDTO ddi)
        {
            // JsonSerializer.Serialize with default options keeps PascalCase names such as
            // 'Company' and 'Number', unlike PostAsJsonAsync's camelCase. ByteArrayContent carries
            // no content type, hence the explicit header.
            string sambokContent = JsonSerializer.Serialize(ddi);
            var buffer = System.Text.Encoding.UTF8.GetBytes(sambokContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Create and update share this URL, trailing slash included, and differ only in verb:
            // POST here and PUT in UpdateDDI. The path carries no id, so UpdateDDI relies on the
            // body to name the record.
            var requestURI = officeGatewayDDIUrl + "/";
            var request = new HttpRequestMessage(HttpMethod.Post, requestURI);

            request.Content = byteContent;
            var res = await httpClient.SendAsync(request);
            var response = await res.Content.ReadFromJsonAsync<ResponseDTO<DDIDTO>>();
            return response;
        }

        public async Task<ResponseDTO<DDIDTO>> UpdateDDI(DDIDTO ddi)
        {
            string sambokContent = JsonSerializer.Serialize(ddi);
            var buffer = System.Text.Encoding.UTF8.GetBytes(sambokContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var requestURI = officeGatewayDDIUrl + "/";
            var request = new HttpRequestMessage(HttpMethod.Put, requestURI);

            request.Content = byteContent;
            var res = await httpClient.SendAsync(request);
            var response = await res.Content.ReadFromJsonAsync<ResponseDTO<DDIDTO>>();
            return response;
        }

        /// <summary>
        /// Sends a DELETE to the same URL that GetDDI uses.
        /// </summary>
        public async Task<ResponseDTO> DeleteDDI(int companyID, int ddiID)
        {
            var requestURI = $"{officeGatewayDDIUrl}/{companyID}/{ddiID}";
            var request = new HttpRequestMessage(HttpMethod.Delete, requestURI);
            var res = await httpClient.SendAsync(request);
            // The reply is a plain ResponseDTO with no payload type.
            var response = await res.Content.ReadFromJsonAsync<ResponseDTO>();
            return response;
        }

        public async Task<ResponseDTO<List<DDIDTO>>> MoveDDI(List<int> ddiIDs, int companyID)
        {
            // The id list becomes a bare JSON array: ids 3 and 8 are sent as '[3,8]' in a PUT to
            // '.../MoveDDI/7' with company 7 in the path, and the response lists the DDIs as
            // returned.
            string sambokContent = JsonSerializer.Serialize(ddiIDs);
            var buffer = System.Text.Encoding.UTF8.GetBytes(sambokContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var requestURI = $"{officeGatewayDDIUrl}/MoveDDI/{companyID}";
            var request = new HttpRequestMessage(HttpMethod.Put, requestURI);

            request.Content = byteContent;
            var res = await httpClient.SendAsync(request);
            var response = await res.Content.ReadFromJsonAsync<ResponseDTO<List<DDIDTO>>>();
            return response;
        }

        public async Task<ResponseDTO> ShowHiddenNumbersOff(int companyId)
        {
            var requestURI = $"{officeGatewayDDIUrl}/ShowHiddenNumbersOff/{companyId}";
            // Issued as a GET with only the company id in the path, and answered with a
            // payload-less ResponseDTO as in DeleteDDI.
            var request = new HttpRequestMessage(HttpMethod.Get, requestURI);
            var res = await httpClient.SendAsync(request);
            var response = await res.Content.ReadFromJsonAsync<ResponseDTO>();
            return response;
        }
    }
}
