/*
 * Wraps the gateway's offers placeholder endpoints. It lists all placeholders, fetches example
 * values for a given operator, company and employee, and creates, updates and deletes single
 * placeholders. Every method sends one request through the injected HttpClient and maps 401 or 403
 * to a ResponseDTO holding an ErrorDTO with that status. Otherwise it reads the body as the JSON
 * envelope of the expected type, so other error statuses are expected to carry that same envelope.
 */
using System.Net;
using System.Net.Http.Json;
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI;

public class PlaceholderClient : IPlaceholderClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;

    public PlaceholderClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        baseUrl = configuration["ipofficeGatewayUrl"] + "/offers";
    }

    public async Task<ResponseDTO<List<PlaceholderDTO>>> GetPlaceholders()
    {
        // Unlike the other endpoints here, the list is not scoped by operator id. The URL ends
        // with a slash, giving {gateway}/offers/v1/Placeholders/.
        HttpResponseMessage response = await client.GetAsync(baseUrl + "/v1/Placeholders/");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<List<PlaceholderDTO>>(
                new ErrorDTO((int) response.StatusCode, "No access to Placeholders endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<List<PlaceholderDTO>>>();
    }

    public async Task<ResponseDTO<List<KeyValuePair<string, string>>>> GetPlaceholdersExample(int wlOperatorId, int companyId, int employeeId)
    {
        // The three ids become path segments in that order, e.g. 3, 10, 42 gives
        // .../Placeholders/3/10/42/Example. The result is name/value pairs rather than
        // PlaceholderDTOs.
        HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Placeholders/{wlOperatorId}/{companyId}/{employeeId}/Example");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<List<KeyValuePair<string, string>>>(
                new ErrorDTO((int) response.StatusCode, "No access to Placeholders endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<List<KeyValuePair<string, string>>>>();
    }

    public async Task<ResponseDTO<PlaceholderDTO>> CreatePlaceholder(PlaceholderDTO placeholder)
    {
        HttpResponseMessage response =
            await client.PostAsJsonAsync(baseUrl + "/v1/Placeholders/", placeholder);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<PlaceholderDTO>(new ErrorDTO((int) response.StatusCode, "No access to create Placeholders endpoint"));
        
        return await response.Content.ReadFromJsonAsync<ResponseDTO<PlaceholderDTO>>();
    }

    public async Task<ResponseDTO<PlaceholderDTO>> UpdatePlaceholder(PlaceholderDTO placeholder)
    {
        // Same URL as CreatePlaceholder, with PUT instead of POST. The path has no id, so the
        // placeholder to update can only be identified from the serialized body.
        HttpResponseMessage response =
            await client.PutAsJsonAsync(baseUrl + "/v1/Placeholders/", placeholder);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<PlaceholderDTO>(new ErrorDTO((int) response.StatusCode, "No access to update Placeholders endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<PlaceholderDTO>>();
    }

    public async Task<ResponseDTO> DeletePlaceholder(int id)
    {
        // The delete result is the untyped ResponseDTO, so callers get no payload back, only the
        // envelope.
        HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/v1/Placeholders/{id}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO(new ErrorDTO((int) response.StatusCode, "No access to delete Placeholders endpoint"));

        return await response.Content.ReadFromJsonAsync<ResponseDTO>();
    }
}
