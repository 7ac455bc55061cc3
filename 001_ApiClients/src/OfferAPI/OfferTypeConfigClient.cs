/*
 * Calls the offers service through the gateway to list, upsert and delete offer type
 * configurations for one operator id, returning the service's ResponseDTO envelope. Each method
 * builds its URL from baseUrl and sends one request. A 401 or 403 becomes a local ErrorDTO
 * carrying that status code. Any other response body is deserialized as JSON into the matching
 * ResponseDTO type.
 */
using System.Net;
using System.Net.Http.Json;
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;

namespace ApiClients.OfferAPI;

public class OfferTypeConfigClient : IOfferTypeConfigClient
{
    private readonly HttpClient client;
    /// <summary>
    /// Gateway address from configuration plus "/offers". If the key is absent, the indexer yields
    /// null and this becomes just "/offers", which HttpClient can only resolve against its
    /// BaseAddress.
    /// </summary>
    private readonly string baseUrl;

    public OfferTypeConfigClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        baseUrl = configuration["ipofficeGatewayUrl"] + "/offers";
    }

    public async Task<ResponseDTO<List<OfferSystem.Contracts.DTOs.OfferTypeConfigDTO>>> GetOfferTypeConfigs(int wlOperatorId)
    {
        HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/OfferTypeConfigs/{wlOperatorId}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<List<OfferSystem.Contracts.DTOs.OfferTypeConfigDTO>>(
                new ErrorDTO((int) response.StatusCode, "No access to offer type configs endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<List<OfferSystem.Contracts.DTOs.OfferTypeConfigDTO>>>();
    }

    public async Task<ResponseDTO<OfferSystem.Contracts.DTOs.OfferTypeConfigDTO>> CreateOrUpdateOfferTypeConfig(int wlOperatorId, OfferSystem.Contracts.DTOs.OfferTypeConfigDTO config)
    {
        // Create and update share one PUT to the operator-level path, and that path holds no
        // config id. Any choice of which record to update therefore rests on the serialized body.
        HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/v1/OfferTypeConfigs/{wlOperatorId}",
            config);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<OfferSystem.Contracts.DTOs.OfferTypeConfigDTO>(
                new ErrorDTO((int) response.StatusCode, "No access to offer type configs endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<OfferSystem.Contracts.DTOs.OfferTypeConfigDTO>>();
    }
    
    public async Task<ResponseDTO> DeleteOfferTypeConfig(int wlOperatorId, int id)
    {
        HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/v1/OfferTypeConfigs/{wlOperatorId}/{id}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO(
                new ErrorDTO((int) response.StatusCode, "No access to offer type configs endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO>();
    }
}
