/*
 * Client for the employee service's employee, access-level and function endpoints. Each method
 * formats a route from employeeApiUrl, sends one request through the shared HttpClient, and passes
 * the HttpResponseMessage to the GetResponse extension, which yields either a bare ResponseDTO or
 * a typed ResponseDTO<T>. Request bodies are written with Newtonsoft.Json as UTF-8 bytes tagged
 * application/json. Only the injected client and base URL are stored, so the calls are
 * independent.
 */
using CommonDTO;
using CommonDTO.Extensions;
using EmployeeService.Contracts.DTOs;
using Employees.Repositories.Interfaces;
using Employees.Presentations;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Employees.Repositories
{
    public class EmployeeClient : IEmployeeClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;

        public EmployeeClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // Routes below begin with a slash, so this value is expected to have no trailing
            // slash.
            apiUrl = configuration["employeeApiUrl"];
        }

        /// <summary>
        /// Lists simple employee records with no company filter. string.Format renders showClosed
        /// as True or False, as in {apiUrl}/Employees?showClosed=False.
        /// </summary>
        public async Task<ResponseDTO<List<EmployeeSimpleDTO>>> GetEmployees(bool showClosed)
        {
            var response = await httpClient.GetAsync(string.Format("{0}/Employees?showClosed={1}", apiUrl, showClosed));
            return await response.GetResponse<List<EmployeeSimpleDTO>>();
        }

        /// <summary>
        /// The parameter order differs from the route, where companyID comes before employeeID.
        /// Employee 9 in company 2 is sent to {apiUrl}/Employees/2/9/close.
        /// </summary>
        public async Task<ResponseDTO> CloseEmployee(int employeeID, int companyID, DateTime closedDate)
        {
            // Only the close date goes in the body; both identifiers are carried in the path.
            var myContent = JsonConvert.SerializeObject(new CloseEmployeeRequestDTO { CloseDate = closedDate});
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await httpClient.PutAsync(string.Format("{0}/Employees/{1}/{2}/close", apiUrl, companyID, employeeID), byteContent);
            return await response.GetResponse();
        }

        public async Task<ResponseDTO> ReactivateEmployee(int employeeID, int companyID)
        {
            // Reactivation is sent as a GET with no body, while closing uses PUT.
            var response = await httpClient.GetAsync(string.Format("{0}/Employees/{1}/{2}/Reactivate", apiUrl, companyID, employeeID));
            return await response.GetResponse();
        }

        /// <summary>
        /// noLogin is placed in the path as True or False. Company 3 with the default gives
        /// {apiUrl}/Employees/3/False.
        /// </summary>
        public async Task<ResponseDTO<EmployeeDTO>> CreateEmployee(int companyID, EmployeeDTO employee, bool noLogin = false)
        {
            var myContent = JsonConvert.SerializeObject(employee);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await httpClient.PostAsync(string.Format("{0}/Employees/{1}/{2}", apiUrl, companyID, noLogin), byteContent);
            return await response.GetResponse<EmployeeDTO>();
        }

        /// <summary>
        /// Sends the whole list as one JSON array to the csvImport route and reads back a list of
        /// the same import DTO type.
        /// </summary>
        public async Task<ResponseDTO<List<EmployeeCSVImportDTO>>> CreateEmployessFromCSV(List<EmployeeCSVImportDTO> csvImportDTOs, int companyID)
        {
            var myContent = JsonConvert.SerializeObject(csvImportDTOs);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await httpClient.PostAsync(apiUrl + "/Employees/csvImport", byteContent);
            return await response.GetResponse<List<EmployeeCSVImportDTO>>();
        }

        public async Task<ResponseDTO> DeleteEmployee(int companyID, int employeeID)
        {
            // Uses the same route shape as GetEmployee; the DELETE verb selects removal.
            var response = await httpClient.DeleteAsync(string.Format("{0}/Employees/{1}/{2}", apiUrl, companyID, employeeID));
            return await response.GetResponse();
        }

        public async Task<ResponseDTO<List<EmployeeDTO>>> GetEmployees(int companyID, bool showClosed)
        {
            var response = await httpClient.GetAsync(string.Format("{0}/Employees/{1}?showClosed={2}", apiUrl, companyID, showClosed));
            return await response.GetResponse<List<EmployeeDTO>>();
        }

        public async Task<ResponseDTO<List<EmployeeSimpleDTO>>> GetEmployeesSimple(int companyID, bool showClosed)
        {
            // The route matches the full overload except for the added showSimple=true flag. The
            // body is read as EmployeeSimpleDTO instead of EmployeeDTO.
            var response = await httpClient.GetAsync(string.Format("{0}/Employees/{1}?showClosed={2}&showSimple=true", apiUrl, companyID, showClosed));
            return await response.GetResponse<List<EmployeeSimpleDTO>>();
        }

        public async Task<ResponseDTO<EmployeeDTO>> GetEmployee(int companyID, int employeeId)
        {
            var response = await httpClient.GetAsync(string.Format("{0}/Employees/{1}/{2}", apiUrl, companyID, employeeId));
            return await response.GetResponse<EmployeeDTO>();
        }

        /// <summary>
        /// Mirrors CreateEmployee using PUT on the same route. No employee ID is in the path, so
        /// the only employee data sent is in the serialized body.
        /// </summary>
        public async Task<ResponseDTO<EmployeeDTO>> UpdateEmployee(int companyID, EmployeeDTO employee, bool noLogin = false)
        {
            var myContent = JsonConvert.SerializeObject(employee);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await httpClient.PutAsync(string.Format("{0}/Employees/{1}/{2}", apiUrl, companyID, noLogin), byteContent);
            return await response.GetResponse<EmployeeDTO>();
        }

        public async Task<ResponseDTO<List<AccessLevelNameDTO>>> GetAccessLevelNames()
        {
            // AccessLevel/Names and AccessLevel are separate routes, and neither takes a company
            // or employee filter.
            var response = await httpClient.GetAsync(apiUrl + "/AccessLevel/Names");
            return await response.GetResponse<List<AccessLevelNameDTO>>();
        }

        public async Task<ResponseDTO<List<AccessLevelDTO>>> GetAccessLevels()
        {
            var response = await httpClient.GetAsync(apiUrl + "/AccessLevel");
            return await response.GetResponse<List<AccessLevelDTO>>();
        }

        public async Task<ResponseDTO<List<EmployeeFunction>>> GetEmployeeFunctions()
        {
            var response = await httpClient.GetAsync(apiUrl + "/Employees/EmployeeFunctions");
            return await response.GetResponse<List<EmployeeFunction>>();
        }

        /// <summary>
        /// The function IDs are posted as a plain JSON array, such as [1,4], with the employee ID
        /// in the path.
        /// </summary>
        public async Task<ResponseDTO> AddFunctionsToEmployee(int employeeId, List<int> functions)
        {
            var myContent = JsonConvert.SerializeObject(functions);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await httpClient.PostAsync(string.Format("{0}/Employees/AddFunctionsToEmployee/{1}", apiUrl, employeeId), byteContent);
            return await response.GetResponse();
        }

        public async Task<ResponseDTO<List<EmployeeSimpleDTO>>> GetAllLogins(bool showClosed)
        {
            // Lists login records across all companies, with showClosed again rendered as True or
            // False in the query.
            var response = await httpClient.GetAsync(string.Format("{0}/Employees/AllLogins?showClosed={1}", apiUrl, showClosed));
            return await response.GetResponse<List<EmployeeSimpleDTO>>();
        }
    }
}
