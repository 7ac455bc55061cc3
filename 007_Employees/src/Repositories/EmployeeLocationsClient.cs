/*
 * Manages an employee's company locations in the employee service, scoped by a wlOperatorId that
 * always fills the first segment after /Locations. Create and update serialize the DTO with
 * System.Text.Json and send it as UTF-8 JSON, while get and delete pass identifiers only in the
 * path. Every reply body is read with ReadFromJsonAsync into a ResponseDTO, with no status check.
 */
using CommonDTO;
using CommonDTO.Extensions;
using EmployeeService.Contracts.DTOs;
using Employees.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Employees.Repositories
{
    public class EmployeeLocationsClient : IEmployeeLocationsClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;

        public EmployeeLocationsClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            apiUrl = configuration["employeeApiUrl"];
        }

        public async Task<ResponseDTO<EmployeeCompanyLocationDTO>> CreateEmployeeLocation(EmployeeCompanyLocationDTO companyLocation, int wlOperatorId)
        {
            var myContent = System.Text.Json.JsonSerializer.Serialize(companyLocation);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            // The location's details travel in the serialized DTO; only the operator ID is in the
            // path.
            var response = await httpClient.PostAsync(string.Format("{0}/Locations/{1}", apiUrl, wlOperatorId), byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeCompanyLocationDTO>>();
        }

        public async Task<ResponseDTO> DeleteEmployeeLocation(int locationId, int wlOperatorId)
        {
            // The arguments are reversed in the route, so location 15 under operator 2 becomes
            // {apiUrl}/Locations/2/15.
            var response = await httpClient.DeleteAsync(string.Format("{0}/Locations/{1}/{2}", apiUrl, wlOperatorId, locationId));
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO<List<EmployeeCompanyLocationDTO>>> GetEmployeeLocations(int employeeID, int wlOperatorId)
        {
            // Shares the two-segment route with DeleteEmployeeLocation, but the GET verb is sent
            // and the second segment carries an employee ID rather than a location ID.
            var response = await httpClient.GetAsync(string.Format("{0}/Locations/{1}/{2}", apiUrl, wlOperatorId, employeeID));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EmployeeCompanyLocationDTO>>>();
        }

        public async Task<ResponseDTO<EmployeeCompanyLocationDTO>> UpdateEmployeeLocation(EmployeeCompanyLocationDTO companyLocation, int wlOperatorId)
        {
            var myContent = System.Text.Json.JsonSerializer.Serialize(companyLocation);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            // Update sends PUT to the same route as create, so the record to change is identified
            // only by the DTO body.
            var response = await httpClient.PutAsync(string.Format("{0}/Locations/{1}", apiUrl, wlOperatorId), byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeCompanyLocationDTO>>();
        }
    }

}
