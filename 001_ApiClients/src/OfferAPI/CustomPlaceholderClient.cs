/*
 * Manages an operator's custom placeholders through the gateway's offers routes, to fetch the list
 * or to create, update and delete one. Every call goes out once through the shared HttpClient. A
 * 401 or 403 short-circuits into an ErrorDTO, wrapped in a ResponseDTO with the received status
 * code, and any other response body is deserialized into the expected ResponseDTO type. Nothing is
 * cached or retried, so each method reflects exactly one round trip.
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

public class CustomPlaceholderClient : ICustomPlaceholderClient
{
    /// <summary>
    /// Injected and left to its owner's lifetime; no default headers or base address are set here.
    /// </summary>
    private readonly HttpClient client;
    private readonly string baseUrl;

    public CustomPlaceholderClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        // baseUrl is computed once, so changes to the configuration value after construction are
        // not picked up.
        this.baseUrl = configuration["jalvanoGatewayUrl"] + "/offers";
    }

    public async Task<ResponseDTO<List<CustomPlaceholderDTO>>> GetCustomPlaceholders(int wlOperatorId)
    {
        var response = await client.GetAsync($"{baseUrl}/v1/CustomPlaceholders/{wlOperatorId}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<List<CustomPlaceholderDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to custom Placeholders endpoint"));
        }

        //deserialize the response content to List<CustomPlaceholderDTO>
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<List<CustomPlaceholderDTO>>>();
        return responseContent;
    }

    public async Task<ResponseDTO<CustomPlaceholderDTO>> CreateCustomPlaceholder(CustomPlaceholderDTO customPlaceholder)
    {
        // Create and update both hit "{baseUrl}/v1/CustomPlaceholders/" with a trailing slash and
        // differ only in HTTP method, POST versus PUT.
        var response = await client.PostAsJsonAsync($"{baseUrl}/v1/CustomPlaceholders/", customPlaceholder);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<CustomPlaceholderDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create Placeholders endpoint"));
        }

        //deserialize the response content to CustomPlaceholderDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<CustomPlaceholderDTO>>();
        return responseContent;
    }

    public async Task<ResponseDTO<CustomPlaceholderDTO>> UpdateCustomPlaceholder(CustomPlaceholderDTO customPlaceholder)
    {
        var response = await client.PutAsJsonAsync($"{baseUrl}/v1/CustomPlaceholders/", customPlaceholder);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<CustomPlaceholderDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create Placeholders endpoint"));
        }

        //deserialize the response content to CustomPlaceholderDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<CustomPlaceholderDTO>>();
        return responseContent;
    }

    /// <summary>
    /// Deleting placeholder 9 of operator 4 sends DELETE "{baseUrl}/v1/CustomPlaceholders/4/9"; the
    /// reply has no placeholder payload, hence the plain ResponseDTO.
    /// </summary>
    public async Task<ResponseDTO> DeleteCustomPlaceholder(int wlOperatorId, int id)
    {
        var response = await client.DeleteAsync($"{baseUrl}/v1/CustomPlaceholders/{wlOperatorId}/{id}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to delete Placeholders endpoint"));
        }

        //deserialize the response content to ResponseDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO>();
        return responseContent;
    }
}
