/*
 * Wraps the gateway's offers routes for a white-label operator's contract configuration, with one
 * request each to read, create, update and delete it. Every method builds its URL from baseUrl and
 * sends one HTTP call. A 401 or 403 becomes a locally built error ResponseDTO carrying that status
 * code, and any other response is deserialized as the ResponseDTO the server returned. The class
 * keeps no state beyond the injected HttpClient and the URL prefix fixed in the constructor.
 */
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.DTOs;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.OfferAPI;

public class ContractConfigurationClient : IContractConfigurationClient
{
    /// <summary>
    /// Supplied by the caller, typically through dependency injection; this class only sends
    /// requests through it and never disposes it.
    /// </summary>
    private readonly HttpClient client;
    private readonly string baseUrl;

    public ContractConfigurationClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        // With a configured value G, baseUrl is "G/offers", so a read for operator 42 targets
        // "G/offers/v1/ContractConfigurations/42"; an absent key concatenates as empty, leaving
        // just "/offers".
        this.baseUrl = configuration["jalvanoGatewayUrl"] + "/offers";
    }

    public async Task<ResponseDTO<WhitelabelContractConfigDTO?>> GetWhitelabelContractConfig(int wlOperatorId)
    {
        var response = await client.GetAsync($"{baseUrl}/v1/ContractConfigurations/{wlOperatorId}");

        // Only 401 and 403 are handled here; any other status, such as 404 or 500, falls through
        // and its body is read as the same ResponseDTO shape.
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<WhitelabelContractConfigDTO?>(new ErrorDTO((int)response.StatusCode, $"No access to get contract configuration endpoint"));
        }

        //deserialize the response content to WhitelabelContractConfigDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelContractConfigDTO?>>();
        return responseContent;
    }

    public async Task<ResponseDTO<WhitelabelContractConfigDTO?>> CreateWhitelabelContractConfig(WhitelabelContractConfigDTO dto)
    {
        // The operator id is not in the path here, so the target is identified only by what the
        // serialized dto carries.
        var response = await client.PostAsJsonAsync($"{baseUrl}/v1/ContractConfigurations/", dto);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<WhitelabelContractConfigDTO?>(new ErrorDTO((int)response.StatusCode, $"No access to create contract configuration endpoint"));
        }

        //deserialize the response content to WhitelabelContractConfigDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelContractConfigDTO?>>();
        return responseContent;
    }

    public async Task<ResponseDTO<WhitelabelContractConfigDTO?>> UpdateWhitelabelContractConfig(WhitelabelContractConfigDTO dto)
    {
        var response = await client.PutAsJsonAsync($"{baseUrl}/v1/ContractConfigurations/", dto);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<WhitelabelContractConfigDTO?>(new ErrorDTO((int)response.StatusCode, $"No access to update contract configuration endpoint"));
        }

        //deserialize the response content to WhitelabelContractConfigDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<WhitelabelContractConfigDTO?>>();
        return responseContent;
    }

    /// <summary>
    /// Returns the non-generic ResponseDTO because a delete yields no configuration payload.
    /// </summary>
    public async Task<ResponseDTO> DeleteWhitelabelContractConfig(int wlOperatorId)
    {
        var response = await client.DeleteAsync($"{baseUrl}/v1/ContractConfigurations/{wlOperatorId}");
        
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to delete contract configuration endpoint"));
        }

        //deserialize the response content to ResponseDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO>();
        return responseContent;
    }
}
