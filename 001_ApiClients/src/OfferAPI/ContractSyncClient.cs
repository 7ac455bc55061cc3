/*
 * Asks the gateway to sync active contracts, either all of one white-label operator's contracts or
 * a single contract of that operator. Both overloads send a PUT with no body, map 401 or 403 to a
 * local error ResponseDTO, and otherwise return the ResponseDTO read from the body.
 */
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.OfferAPI;

public class ContractSyncClient : IContractSyncClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;

    public ContractSyncClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        this.baseUrl = configuration["jalvanoGatewayUrl"] + "/offers";
    }

    public async Task<ResponseDTO> SyncActiveContract(int wlOperatorId)
    {
        // Built as an HttpRequestMessage because PutAsJsonAsync would need a body; this PUT
        // carries none, and the operator id in the path alone selects the work.
        var request = new HttpRequestMessage(HttpMethod.Put, $"{baseUrl}/v1/Syncs/Contracts/{wlOperatorId}");
        var response = await client.SendAsync(request);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO((new ErrorDTO((int)response.StatusCode, $"No access to sync contract endpoint")));
        }

        //deserialize the response content to ResponseDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO>();
        return responseContent;
    }

    public async Task<ResponseDTO> SyncActiveContract(int wlOperatorId, int contractId)
    {
        // With operator 5 and contract 12 the request goes to "{baseUrl}/v1/Syncs/Contracts/5/12",
        // narrowing the sync to that one contract.
        var request = new HttpRequestMessage(HttpMethod.Put, $"{baseUrl}/v1/Syncs/Contracts/{wlOperatorId}/{contractId}");
        var response = await client.SendAsync(request);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO((new ErrorDTO((int)response.StatusCode, $"No access to sync contract endpoint")));
        }

        //deserialize the response content to ResponseDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO>();
        return responseContent;
    }
}
