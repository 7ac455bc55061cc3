/*
 * Wraps the employee service's company-follower endpoints. Each method builds a route from the
 * configured employeeApiUrl, sends one request through the injected HttpClient and parses the JSON
 * body into a ResponseDTO. Only the client and base URL, read at construction, are kept, so the
 * methods can be called in any order.
 */
using CommonDTO;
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
    public class CompanyFollowersClient : ICompanyFollowersClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;

        public CompanyFollowersClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // Routes below are appended with a leading slash, so this value is expected to have no
            // trailing slash.
            apiUrl = configuration["employeeApiUrl"];
        }

        public async Task<ResponseDTO<EmployeeCompanyFollowerDTO>> CreateCompanyTaskFollower(EmployeeCompanyFollowerDTO companyFollowerDTO)
        {
            // System.Text.Json with default options writes property names as declared. The reply
            // is read with ReadFromJsonAsync, whose web defaults match names case-insensitively.
            var myContent = System.Text.Json.JsonSerializer.Serialize(companyFollowerDTO);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await httpClient.PostAsync(apiUrl + "/CompanyFollowers", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeCompanyFollowerDTO>>();
        }

        public async Task<ResponseDTO<EmployeeCompanyFollowerDTO>> DeleteCompanyTaskFollower(int employeeID, int companyID)
        {
            // Employee 5 and company 7 give {apiUrl}/CompanyFollowers/5/7.
            var response = await httpClient.DeleteAsync(string.Format("{0}/CompanyFollowers/{1}/{2}", apiUrl, employeeID, companyID));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeCompanyFollowerDTO>>();
        }

        public async Task<ResponseDTO<List<EmployeeCompanyFollowerDTO>>> GetCompanyTaskFollowers(int employeeID)
        {
            var response = await httpClient.GetAsync(string.Format("{0}/CompanyFollowers/{1}", apiUrl, employeeID));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EmployeeCompanyFollowerDTO>>>();
        }
    }
}
