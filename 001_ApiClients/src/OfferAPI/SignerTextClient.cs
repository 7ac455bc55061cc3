/*
 * Gives typed access to the gateway's signer text endpoints, all scoped by an operator id in the
 * path: list, fetch one by id, create, update and delete. Each call is a single HTTP request. A
 * 401 or 403 response is turned into a ResponseDTO holding an ErrorDTO with that status code and
 * an endpoint-specific message, and any other response is read as a JSON ResponseDTO of the
 * expected shape. The class holds no state beyond the injected HttpClient and the base URL
 * computed once in the constructor.
 */
using System.Net;
using System.Net.Http.Json;
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;

namespace ApiClients.OfferAPI;

public class SignerTextClient : ISignerTextClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;

    public SignerTextClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        // Computed once per instance. A missing ipofficeGatewayUrl key leaves just "/offers", so
        // requests then rely on the HttpClient's BaseAddress.
        baseUrl = configuration["ipofficeGatewayUrl"] + "/offers";
    }

    public async Task<ResponseDTO<List<OfferSystem.Contracts.DTOs.SignerTextDTO>>> GetSignerTexts(int wlOperatorId)
    {
        // Example: operator 5 gives {gateway}/offers/v1/SignerTexts/5, returning the signer texts
        // for that operator.
        HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/SignerTexts/{wlOperatorId}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<List<OfferSystem.Contracts.DTOs.SignerTextDTO>>(
                new ErrorDTO((int) response.StatusCode, "No access to get signer texts endpoint"));
        
        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<List<OfferSystem.Contracts.DTOs.SignerTextDTO>>>();
    }

    public async Task<ResponseDTO<OfferSystem.Contracts.DTOs.SignerTextDTO>> GetSignerText(int wlOperatorId, int id)
    {
        HttpResponseMessage response =
            await client.GetAsync($"{baseUrl}/v1/SignerTexts/{wlOperatorId}/{id}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<OfferSystem.Contracts.DTOs.SignerTextDTO>(
                new ErrorDTO((int) response.StatusCode, "No access to get signer text endpoint"));
        
        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<OfferSystem.Contracts.DTOs.SignerTextDTO>>();
    }

    public async Task<ResponseDTO<OfferSystem.Contracts.DTOs.SignerTextDTO>> CreateSignerText(int wlOperatorId, OfferSystem.Contracts.DTOs.SignerTextDTO signerText)
    {
        HttpResponseMessage response =
            await client.PostAsJsonAsync($"{baseUrl}/v1/SignerTexts/{wlOperatorId}", signerText);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<OfferSystem.Contracts.DTOs.SignerTextDTO>(
                new ErrorDTO((int) response.StatusCode, "No access to create signer text endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<OfferSystem.Contracts.DTOs.SignerTextDTO>>();
    }

    public async Task<ResponseDTO<OfferSystem.Contracts.DTOs.SignerTextDTO>> UpdateSignerText(int wlOperatorId, OfferSystem.Contracts.DTOs.SignerTextDTO signerText)
    {
        HttpResponseMessage response =
            await client.PutAsJsonAsync($"{baseUrl}/v1/SignerTexts/{wlOperatorId}", signerText);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO<OfferSystem.Contracts.DTOs.SignerTextDTO>(
                new ErrorDTO((int) response.StatusCode, "No access to update signer text endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO<OfferSystem.Contracts.DTOs.SignerTextDTO>>();
    }

    public async Task<ResponseDTO> DeleteSignerText(int wlOperatorId, int id)
    {
        HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/v1/SignerTexts/{wlOperatorId}/{id}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            return new ResponseDTO(new ErrorDTO((int) response.StatusCode, "No access to delete signer text endpoint"));

        return await response.Content
            .ReadFromJsonAsync<ResponseDTO>();
    }
}
