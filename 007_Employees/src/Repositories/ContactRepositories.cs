/*
 * Asks the contact service for a company's other mobile numbers that have no employee attached,
 * and returns them as a ResponseDTO list.
 */
using CommonDTO;
using ContactService.Contracts.DTOs;
using Employees.Repositories.Interfaces;
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Employees.Repositories
{
    public class ContactRepositories : IContactRepositories
    {
        private readonly HttpClient httpClient;

        private readonly string apiUrl;


        public ContactRepositories(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // No slash is added before the path segment, so the configured contactApiUrl must end
            // with one.
            apiUrl = configuration["contactApiUrl"];
        }

        public async Task<ResponseDTO<List<MobileNumberOtherDTO>>> GetMobilesOthersWithoutEmployee(int companyID)
        {
            // For companyID 4 the request goes to
            // {apiUrl}MobileNumberOthers/GetMobileNumbersWithOutEmployees/4.
            var response = await httpClient.GetAsync(string.Format("{0}MobileNumberOthers/GetMobileNumbersWithOutEmployees/{1}", apiUrl, companyID));
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<MobileNumberOtherDTO>>>();
        }
    }
}
