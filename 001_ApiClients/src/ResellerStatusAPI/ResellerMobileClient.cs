/*
 * Calls the reseller service's mobile routes through the gateway, under the configured
 * jalvanoGatewayUrl plus "/resellers", and scopes every route by operator id and company id. Each
 * method sends one request and turns a 401 or 403 into a ResponseDTO carrying an ErrorDTO with
 * that status code and a fixed message. Every other status, success or not, is passed on by
 * deserializing the body as the ResponseDTO the gateway returned. No state is shared beyond the
 * base URL and the client.
 */
using ApiClients.ResellerStatusAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using ResellerSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
namespace ApiClients.ResellerStatusAPI;
public class ResellerMobileClient : IResellerMobileClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;
    public ResellerMobileClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        // If the gateway key is missing, null concatenates as an empty string and the base becomes
        // just "/resellers".
        baseUrl = configuration["jalvanoGatewayUrl"] + "/resellers";
    }
    public async Task<ResponseDTO<List<ResellerMobileDTO>>> GetResellerMobiles(int wlOperatorId, int companyId)
    {
        // For operator 5 and company 12 the list route is {baseUrl}/v1/Mobiles/5/12. The single,
        // create, update and delete calls use the same path, and the single and delete calls
        // append the mobile id.
        var response = await client.GetAsync($"{baseUrl}/v1/Mobiles/{wlOperatorId}/{companyId}");
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<List<ResellerMobileDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get reseller mobiles"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ResellerMobileDTO>>>();
    }
    public async Task<ResponseDTO<ResellerMobileDTO>> GetResellerMobile(int wlOperatorId, int companyId, int id)
    {
        var response = await client.GetAsync($"{baseUrl}/v1/Mobiles/{wlOperatorId}/{companyId}/{id}");
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<ResellerMobileDTO>(new ErrorDTO((int)response.StatusCode, "No access to get reseller mobile"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<ResellerMobileDTO>>();
    }
    public async Task<ResponseDTO<ResellerMobileDTO>> CreateResellerMobile(int wlOperatorId, int companyId, ResellerMobileDTO resellerMobile)
    {
        var response = await client.PostAsJsonAsync($"{baseUrl}/v1/Mobiles/{wlOperatorId}/{companyId}", resellerMobile);
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<ResellerMobileDTO>(new ErrorDTO((int)response.StatusCode, "No access to create reseller mobile"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<ResellerMobileDTO>>();
    }
    public async Task<ResponseDTO<ResellerMobileDTO>> UpdateResellerMobile(int wlOperatorId, int companyId, ResellerMobileDTO resellerMobile)
    {
        // Update puts to the same route as create, with no mobile id, so the target mobile is
        // identified only by what resellerMobile carries.
        var response = await client.PutAsJsonAsync($"{baseUrl}/v1/Mobiles/{wlOperatorId}/{companyId}", resellerMobile);
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<ResellerMobileDTO>(new ErrorDTO((int)response.StatusCode, "No access to update reseller mobile"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<ResellerMobileDTO>>();
    }
    public async Task<ResponseDTO> DeleteResellerMobile(int wlOperatorId, int companyId, int id)
    {
        var response = await client.DeleteAsync($"{baseUrl}/v1/Mobiles/{wlOperatorId}/{companyId}/{id}");
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete reseller mobile"));
        }
        // The body is read as the non-generic ResponseDTO because delete returns no mobile.
        return await response.Content.ReadFromJsonAsync<ResponseDTO>();
    }
}
