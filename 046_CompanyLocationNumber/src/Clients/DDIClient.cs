using ApiClients;
using CompanyLocationNumber.Interfaces.Clients;
using DDIService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Net.Http;

namespace CompanyLocationNumber.Clients;

/// <summary>
/// Reads direct-dial numbers from the gateway's DDI path, the one ApiClients.DDIAPI.DDIClient
/// uses, asking for the short form as the company client does for locations.
/// </summary>
public class DDIClient : IDDIClient
{
    private readonly HttpClient client;
    private readonly string url;

    public DDIClient(HttpClient httpClient, IConfiguration configuration)
    {
        client = httpClient;
        // Joined with "/", so jalvanoGatewayUrl must have no trailing slash.
        url = $"{configuration["jalvanoGatewayUrl"]}/DDI/v1/DDIs";
    }

    public async Task<List<DDISimpleDTO>> GetDDIsSimple(int companyId)
    {
        var result = await client.GetAsync($"{url}/{companyId}?showSimple=true");
        return await HelperMethods.ProcessResponse<List<DDISimpleDTO>>(result);
    }
}
