/*
 * Calls the ERP service for white-label operators, companies, company locations, departments and
 * ERP documents. The base URL comes from the ErpURL setting, and every route starts with /api. The
 * replies are not all wrapped the same way: some methods return the raw DTO or list, others an
 * ErpResponseDTO. Only GetWLOperators checks the HTTP status; the rest parse whatever body comes
 * back.
 */
using ErpService.Contracts.DTO;
using Employees.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using RoleSystem;

namespace Employees.Repositories
{
    public class ErpClient : IerpClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;

        public ErpClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // Routes begin with /api, so the configured value should not end with a slash.
            this.apiUrl = configuration["ErpURL"];
        }

        public async Task<List<WLOperatorDTO>> GetWLOperators()
        {
            var requestURI = apiUrl + "/api/Whitelabel/GetWhitelabels";
            var response = await httpClient.GetAsync(requestURI);
            // A failed status raises ApiException carrying the reason phrase and the numeric
            // status code, so callers can tell an HTTP failure apart from an empty list.
            if (!response.IsSuccessStatusCode)
                throw new ApiException("Problem getting whitelabels: " + response.ReasonPhrase){StatusCode=(int)response.StatusCode };
            return await response.Content.ReadFromJsonAsync<List<WLOperatorDTO>>();
        }

        public async Task<List<CompanyDTO>> GetActiveCompanies(int wlOperatorID)
        {
            // The query key is spelled wloperatorID, so operator 3 gives
            // {apiUrl}/api/Company/GetActiveCompanies?wloperatorID=3.
            var response = await httpClient.GetAsync(string.Format("{0}/api/Company/GetActiveCompanies?wloperatorID={1}", apiUrl, wlOperatorID));
            return await response.Content.ReadFromJsonAsync<List<CompanyDTO>>();
        }

        public async Task<ErpResponseDTO<List<CompanyLocationDTO>>> GetCompanyLocations(int companyID)
        {
            // Built by concatenation rather than string.Format, but it yields the same shape, such
            // as ...GetCompanyLocationsByCompany?companyID=12.
            var response = await httpClient.GetAsync(apiUrl + "/api/Company/GetCompanyLocationsByCompany?companyID=" + companyID.ToString());
            return await response.Content.ReadFromJsonAsync<ErpResponseDTO<List<CompanyLocationDTO>>>();
        }
        public async Task<ErpResponseDTO<List<DepartmentDTO>>> GetDepartments(int wlOperatorId)
        {
            var response = await httpClient.GetAsync(string.Format("{0}/api/Department/GetDepartments/{1}", apiUrl, wlOperatorId));
            return await response.Content.ReadFromJsonAsync<ErpResponseDTO<List<DepartmentDTO>>>();
        }

        public async Task<ErpResponseDTO<DepartmentDTO>> CreateDepartment(DepartmentDTO departmentDTO)
        {
            var myContent = System.Text.Json.JsonSerializer.Serialize(departmentDTO);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            // The department is posted as a UTF-8 JSON body, and the reply envelope is
            // ErpResponseDTO rather than ResponseDTO.
            var response = await httpClient.PostAsync(apiUrl + "/api/Department/CreateDepartment", byteContent);
            return await response.Content.ReadFromJsonAsync<ErpResponseDTO<DepartmentDTO>>();
        }

        public async Task<ERPDocumentDTO> GetERPDoc(int documentID, int wlOperatorId, string language)
        {
            // language is inserted into the query as given, so it must already be URL-safe.
            // documentID 10, operator 2 and language en give
            // ...?documentID=10&wloperatorID=2&language=en.
            var response = await httpClient.GetAsync(string.Format("{0}/api/ERPDocument/GetErpDocument/?documentID={1}&wloperatorID={2}&language={3}", apiUrl, documentID, wlOperatorId, language));
            return await response.Content.ReadFromJsonAsync<ERPDocumentDTO>();
        }

        public async Task<JalvoTraAttachedFilesDTO> GetErpDocumentAttachedFiles(int documentID, int WlOperatorId, string language)
        {
            var response = await httpClient.GetAsync(string.Format("{0}/api/ERPDocument/GetErpDocumentAttachFiles?documentID={1}&wloperatorID={2}&language={3}", apiUrl, documentID, WlOperatorId, language));
            return await response.Content.ReadFromJsonAsync<JalvoTraAttachedFilesDTO>();
        }
    }
}
