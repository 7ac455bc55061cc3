/*
 * Fetches one operator's support data from the sale-prices service through the gateway with a GET
 * to {apiUrl}/v1/SupportData/{wlOperatorId}. A 401 or 403 becomes a ResponseDTO holding an
 * ErrorDTO with that status. Any other response is read from the body as a ResponseDTO of
 * SupportDataDTO.
 */
using ApiClients.SalePricesAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using SalesPricesSystem.Contracts.DTOs;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.SalePricesAPI;

public class SupportDataClient : ISupportDataClient
{
    private readonly HttpClient client;
    private readonly string apiUrl;

    public SupportDataClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        apiUrl = configuration["jalvanoGatewayUrl"] + "/saleprices";
    }
    public async Task<ResponseDTO<SupportDataDTO>> GetSupportData(int wlOperatorId)
    {
        var response = await client.GetAsync($"{apiUrl}/v1/SupportData/{wlOperatorId}");
        if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return new ResponseDTO<SupportDataDTO>(new ErrorDTO((int)response.StatusCode, "No access to get support data"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<SupportDataDTO>>();
    }
}
