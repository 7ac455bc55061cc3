using ApiClients;
using CompanyLocationNumber.Interfaces.Clients;
using CompanyService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;

namespace CompanyLocationNumber.Clients;

/// <summary>
/// Creates and deletes location numbers at the gateway's location-number path, the one that
/// ApiClients.CompanyServiceAPI.CompanyClient reads them from. A link has no id of its own, so
/// both calls send the link itself as the JSON body.
/// </summary>
public class CompanyLocationNumberClient : ICompanyLocationNumberClient
{
    private readonly HttpClient client;
    private readonly string url;

    public CompanyLocationNumberClient(HttpClient httpClient, IConfiguration configuration)
    {
        client = httpClient;
        // Joined with "/", so jalvanoGatewayUrl must have no trailing slash.
        url = $"{configuration["jalvanoGatewayUrl"]}/Companies/v1/LocationNumbers";
    }

    public async Task CreateCompanyLocationNumber(CompanyLocationNumberDTO locationNumber)
    {
        var result = await client.PostAsJsonAsync(url, locationNumber);
        await HelperMethods.ProcessResponse(result);
    }

    public async Task DeleteCompanyLocationNumber(CompanyLocationNumberDTO locationNumber)
    {
        // HttpClient has no DeleteAsync overload that takes content.
        var request = new HttpRequestMessage(HttpMethod.Delete, url)
        {
            Content = JsonContent.Create(locationNumber)
        };
        var result = await client.SendAsync(request);
        await HelperMethods.ProcessResponse(result);
    }
}
