/*
 * Asks the gateway's OCH operators endpoint over HTTP for the operators of a porting that still
 * lack an update-complete, and decodes the body with the shared response helper.
 */
using DDI.Interfaces.Repositories;
using Microsoft.Extensions.Configuration;
using OCHService.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients;
using System;

namespace DDI.Repositories
{
    public class OCHAPIRepository : IOCHAPIRepository
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string servicePath;

        public OCHAPIRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The base address is read once, from the ipofficeGatewayUrl configuration key; the
            // service path is fixed.
            baseUrl = configuration["ipofficeGatewayUrl"];
            servicePath = "OCH/v1/Operators";
        }
        public async Task<List<OperatorDTO>> GetMissingUpdateCompleteOperators(int ochPortingID)
        {
            // For ID 7 the request goes to
            // {base}/OCH/v1/Operators/missingUpdateCompleteOperators/7.
            var url = $"{baseUrl}/{servicePath}/missingUpdateCompleteOperators/{ochPortingID}";
            var result = await client.GetAsync(url);
            var response = await HelperMethods.ProcessResponse<List<OperatorDTO>>(result);
            return response;
        }
    }
}
