/*
 * Reads and changes task-follower links between employees in the employee service. Each method
 * sends one request to a route under {apiUrl}/TaskFollowers and parses the body into a ResponseDTO
 * holding one EmployeeTaskFollowerDTO or a list of them. The two read methods differ only by the
 * trailing FollowedBy segment.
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

    public class EmployeeTaskFollowersClient : IEmployeeTaskFollowersClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;

        public EmployeeTaskFollowersClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            apiUrl = configuration["employeeApiUrl"];
        }

        public async Task<ResponseDTO<EmployeeTaskFollowerDTO>> CreateEmployeeTaskFollowers(EmployeeTaskFollowerDTO employeeTaskFollower)
        {
            var myContent = System.Text.Json.JsonSerializer.Serialize(employeeTaskFollower);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            // The new link travels entirely in the body, and System.Text.Json's default options
            // keep property names as declared.
            var response = await httpClient.PostAsync(apiUrl + "/TaskFollowers", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeTaskFollowerDTO>>();
        }

        public async Task<ResponseDTO<EmployeeTaskFollowerDTO>> DeleteEmployeeTaskFollowers(int employeeID, int followersID)
        {
            // Employee 5 and followersID 8 give {apiUrl}/TaskFollowers/5/8. The reply is read as a
            // single-DTO envelope.
            var response = await httpClient.DeleteAsync(string.Format("{0}/TaskFollowers/{1}/{2}", apiUrl, employeeID, followersID));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeTaskFollowerDTO>>();
        }

        public async Task<ResponseDTO<List<EmployeeTaskFollowerDTO>>> GetEmployeeTaskFollowers(int employeeID)
        {
            var response = await httpClient.GetAsync(string.Format("{0}/TaskFollowers/{1}", apiUrl, employeeID));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EmployeeTaskFollowerDTO>>>();
        }

        public async Task<ResponseDTO<List<EmployeeTaskFollowerDTO>>> GetEmployeeTaskFollowedBy(int employeeID)
        {
            // Appending /FollowedBy to the same employee route selects the other list, and both
            // routes return the same DTO list type.
            var response = await httpClient.GetAsync(string.Format("{0}/TaskFollowers/{1}/FollowedBy", apiUrl, employeeID));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<EmployeeTaskFollowerDTO>>>();
        }
    }
}
