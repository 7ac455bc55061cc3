/*
 * Client for the gateway's routes that map companies to CloudFactory, scoped by operator id. List
 * and create address the operator's collection route, while single get and delete add a company id
 * segment. Update is sent as PUT to the collection route with the mapping in the body. Each method
 * builds the URI, sends one request on the injected HttpClient, and replaces a 401 or 403 with a
 * locally built error envelope. Otherwise it deserializes whatever body came back. Calls share
 * nothing but the client and the base URL fixed in the constructor.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.CloudFactoryAPI
{
    public class CompanyCloudFactoryMappingClient : ICompanyCloudFactoryMappingClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public CompanyCloudFactoryMappingClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Same base as the other CloudFactory clients. Operator 3 and company 42 give
            // .../v1/CompanyMappings/3/42 for calls on a single mapping.
            apiUrl = configuration["jalvanoGatewayUrl"] + "/integrations/cloudfactory";
        }

        public async Task<ResponseDTO<List<CompanyCloudFactoryMappingDTO>>> GetCompanyMappings(int wlOperatorId)
        {
            var requestUri = $"{apiUrl}/v1/CompanyMappings/{wlOperatorId}";
            var response = await client.GetAsync(requestUri);

            // Access failures become an ErrorDTO carrying the numeric status and a fixed message;
            // no body is read in that case.
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<CompanyCloudFactoryMappingDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get company mappings"));
            }

            // Any other status, error or not, is deserialized from the body as the list envelope.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CompanyCloudFactoryMappingDTO>>>();
        }

        public async Task<ResponseDTO<CompanyCloudFactoryMappingDTO>> GetCompanyMapping(int wlOperatorId, int companyId)
        {
            var requestUri = $"{apiUrl}/v1/CompanyMappings/{wlOperatorId}/{companyId}";
            var response = await client.GetAsync(requestUri);

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<CompanyCloudFactoryMappingDTO>(new ErrorDTO((int)response.StatusCode, "No access to get company mapping"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyCloudFactoryMappingDTO>>();
        }

        public async Task<ResponseDTO<CompanyCloudFactoryMappingDTO>> CreateCompanyMapping(int wlOperatorId, CompanyCloudFactoryMappingDTO mapping)
        {
            var requestUri = $"{apiUrl}/v1/CompanyMappings/{wlOperatorId}";
            // Create posts the mapping to the collection route; the company it belongs to travels
            // only inside the body.
            var response = await client.PostAsJsonAsync(requestUri, mapping);

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<CompanyCloudFactoryMappingDTO>(new ErrorDTO((int)response.StatusCode, "No access to create company mapping"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyCloudFactoryMappingDTO>>();
        }

        public async Task<ResponseDTO<CompanyCloudFactoryMappingDTO>> UpdateCompanyMapping(int wlOperatorId, CompanyCloudFactoryMappingDTO mapping)
        {
            var requestUri = $"{apiUrl}/v1/CompanyMappings/{wlOperatorId}";
            // The URL names only the operator, so which mapping changes depends on the fields of
            // the serialized mapping.
            var response = await client.PutAsJsonAsync(requestUri, mapping);

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<CompanyCloudFactoryMappingDTO>(new ErrorDTO((int)response.StatusCode, "No access to update company mapping"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<CompanyCloudFactoryMappingDTO>>();
        }

        public async Task<ResponseDTO> DeleteCompanyMapping(int wlOperatorId, int companyId)
        {
            // Delete addresses one company's mapping through the same route shape as
            // GetCompanyMapping.
            var requestUri = $"{apiUrl}/v1/CompanyMappings/{wlOperatorId}/{companyId}";
            var response = await client.DeleteAsync(requestUri);

            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete company mapping"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
