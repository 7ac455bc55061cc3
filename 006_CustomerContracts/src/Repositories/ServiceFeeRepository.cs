/*
 * Reads service-fee lines and a per-company overdraft report from the "contractRatingUrl" service.
 * The key resolves case-insensitively, so it matches "ContractRatingUrl". Each method sends one
 * GET with the period formatted as yyyy-MM-dd and parses the body whatever the status.
 */
using CommonDTO;

using ContractRating.Contracts.DTOs;

using CustomerContracts.Interfaces.Repositories;

using Microsoft.Extensions.Configuration;

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class ServiceFeeRepository : IServiceFeeRepository
    {
        private readonly HttpClient client;
        private readonly string? apiUrl;

        public ServiceFeeRepository(IConfiguration configuration, HttpClient client)
        {
            this.client = client;
            apiUrl = configuration["contractRatingUrl"];
        }

        /// <summary>
        /// This requests the same path as OverdraftReportRepository's per-company overload, so both
        /// return the same report.
        /// </summary>
        public async Task<ResponseDTO<OverdraftReportDTO>> GetOverdraftReports(int wlOperatorId, int companyId, DateTime period)
        {
            var response = await client.GetAsync($"{apiUrl}api/Overdrafts/{wlOperatorId}/{companyId}?period={period:yyyy-MM-dd}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<OverdraftReportDTO>>();
        }

        public async Task<ResponseDTO<List<ServiceFeeLineDTO>>> GetServiceFees(int wlOperatorId, DateTime period)
        {
            // Returns the fee lines of every company under the operator for the period.
            var response = await client.GetAsync($"{apiUrl}api/ServiceFees/{wlOperatorId}?period={period:yyyy-MM-dd}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ServiceFeeLineDTO>>>();
        }

        public async Task<ResponseDTO<List<ServiceFeeLineDTO>>> GetServiceFees(int wlOperatorId, int companyId, DateTime period)
        {
            // Adds companyId as a path segment to narrow the result to one company, for example
            // "{apiUrl}api/ServiceFees/3/40?period=...".
            var response = await client.GetAsync($"{apiUrl}api/ServiceFees/{wlOperatorId}/{companyId}?period={period:yyyy-MM-dd}");

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ServiceFeeLineDTO>>>();
        }
    }
}
