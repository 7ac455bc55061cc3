/*
 * Sends the gateway's contract-recipient requests for one white-label operator, to list all
 * recipients or to create, update or delete one by id. Each method issues a single HTTP call under
 * baseUrl and answers 401 or 403 with an ErrorDTO built from that status. For every other status
 * it hands back the ResponseDTO deserialized from the body. Create and update send the recipient
 * as JSON and read back a single ContractRecipientDTO, while the list call reads a List.
 */
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.OfferAPI;

public class ContractRecipientClient : IContractRecipientClient
{
    /// <summary>
    /// Shared with the caller and never disposed here; each method issues exactly one request
    /// through it.
    /// </summary>
    private readonly HttpClient client;
    private readonly string baseUrl;

    public ContractRecipientClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        // Uses the same prefix rule as the other offer clients, the configured gateway value plus
        // "/offers", fixed once per instance.
        this.baseUrl = configuration["jalvanoGatewayUrl"] + "/offers";
    }

    /// <summary>
    /// The recipients of operator 7 come from "{baseUrl}/v1/ContractRecipients/7"; the whole list
    /// arrives in one response, and no paging parameters are sent.
    /// </summary>
    public async Task<ResponseDTO<List<ContractRecipientDTO>>> GetContractRecipients(int wlOperatorId)
    {
        var response = await client.GetAsync($"{baseUrl}/v1/ContractRecipients/{wlOperatorId}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<List<ContractRecipientDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to get contract recipient endpoint"));
        }

        //deserialize the response content to List<ContractRecipientDTO>
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<List<ContractRecipientDTO>>>();
        return responseContent;
    }

    public async Task<ResponseDTO<ContractRecipientDTO>> CreateContractRecipient(ContractRecipientDTO contractRecipient)
    {
        // Posts to the collection route without a trailing slash, while update below puts to the
        // same route with one.
        var response = await client.PostAsJsonAsync($"{baseUrl}/v1/ContractRecipients", contractRecipient);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<ContractRecipientDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create contract recipient endpoint"));
        }

        //deserialize the response content to ContractRecipientDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<ContractRecipientDTO>>();
        return responseContent;
    }

    public async Task<ResponseDTO<ContractRecipientDTO>> UpdateContractRecipient(ContractRecipientDTO contractRecipient)
    {
        var response = await client.PutAsJsonAsync($"{baseUrl}/v1/ContractRecipients/", contractRecipient);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<ContractRecipientDTO>(new ErrorDTO((int)response.StatusCode, $"No access to update contract recipient endpoint"));
        }

        //deserialize the response content to ContractRecipientDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<ContractRecipientDTO>>();
        return responseContent;
    }

    /// <summary>
    /// Both ids go in the path, operator first, so deleting recipient 3 of operator 7 calls
    /// "{baseUrl}/v1/ContractRecipients/7/3".
    /// </summary>
    public async Task<ResponseDTO> DeleteContractRecipient(int wlOperatorId, int id)
    {
        var response = await client.DeleteAsync($"{baseUrl}/v1/ContractRecipients/{wlOperatorId}/{id}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to delete contract recipient endpoint"));
        }

        //deserialize the response content to ResponseDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO>();
        return responseContent;
    }
}
