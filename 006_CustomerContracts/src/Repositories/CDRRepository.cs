/*
 * Reads per-company CDR statistics and downloads CDR exports from the service named by the
 * contractRatingUrl setting, both keyed by company and a period sent as yyyy-MM-dd.
 */
using CommonDTO;
using ContractRating.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Interfaces.Repositories;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{
    public class CDRRepository : ICDRRepository
    {
        private readonly HttpClient client;

        private readonly string apiUrl;

        public CDRRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            apiUrl = configuration["contractRatingUrl"];
        }
        public async Task<ResponseDTO<List<StatisticCDRDTO>>> GetCDRs(int companyId, DateTime period, int serviceCodeId)
        {
            // serviceCodeId is a route segment after the company id; the body is parsed whatever
            // the status.
            var response = await client.GetAsync($"{apiUrl}api/CDRs/{companyId}/{serviceCodeId}?period={period.ToString("yyyy-MM-dd")}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<StatisticCDRDTO>>>();
        }

        public async Task<ResponseDTO<MemoryStream>> ExportCDRs(int companyId, DateTime period, FileType fileType)
        {
            // The file type is sent as its enum's integer value.
            string requestUri = $"{apiUrl}api/CDRs/{companyId}/Export?period={period.ToString("yyyy-MM-dd")}&fileType={(int)fileType}";
            var response = await client.GetAsync(requestUri);

            // On a failure status the body is read as a JSON ResponseDTO rather than as file
            // bytes, so no stream comes back.
            if(!response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<MemoryStream>>();
            }

            // The stream returned inside the ResponseDTO is left open; the caller owns and disposes it.
            MemoryStream stream = new MemoryStream();
            // The whole file is buffered in memory, then rewound so the caller reads from the
            // first byte; without the reset the stream would sit at its end.
            await response.Content.CopyToAsync(stream);
            stream.Position = 0;
            return new ResponseDTO<MemoryStream>(stream);
        }
    }
}
