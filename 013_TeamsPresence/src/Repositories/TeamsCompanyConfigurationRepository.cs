/*
 * Talks to the gateway's Teams endpoints over HTTP: a GET by company id, a POST to create and a
 * PUT to update. Each call reads the JSON body back as a ResponseDTO of the configuration.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using TeamsPresence.Contracts.DTOs;
using TeamsPresence.Interfaces.Repositories;

namespace TeamsPresence.Repositories;

/// <summary>
/// Reads, creates and updates a company's Teams synchronization setting.
/// </summary>
public class TeamsCompanyConfigurationRepository : ITeamsCompanyConfigurationRepository
{
    private readonly HttpClient client;
    private readonly string apiUrl;

    public TeamsCompanyConfigurationRepository(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        // A missing key makes the indexer return null, which concatenates as an empty string and
        // leaves apiUrl as just /Teams.
        apiUrl = configuration["jalvanoGatewayUrl"] + "/Teams";
    }

    public async Task<ResponseDTO<TeamsCompanyConfigurationDTO>> GetTeamsCompanyConfiguration(int companyId)
    {
        var response = await client.GetAsync($"{apiUrl}/v1/CompanyConfigurations/{companyId}");
        // The HTTP status is not inspected: whatever body comes back is deserialized as the
        // ResponseDTO, and an empty or non-JSON body makes ReadFromJsonAsync throw.
        return await response.Content.ReadFromJsonAsync<ResponseDTO<TeamsCompanyConfigurationDTO>>();
    }

    public async Task<ResponseDTO<TeamsCompanyConfigurationDTO>> CreateTeamsCompanyConfiguration(TeamsCompanyConfigurationDTO configuration)
    {
        // Create and update target the same URL and differ only in the verb; PostAsJsonAsync uses
        // the System.Text.Json web defaults, so property names are sent camelCase.
        var response = await client.PostAsJsonAsync($"{apiUrl}/v1/CompanyConfigurations", configuration);
        return await response.Content.ReadFromJsonAsync<ResponseDTO<TeamsCompanyConfigurationDTO>>();
    }

    public async Task<ResponseDTO<TeamsCompanyConfigurationDTO>> UpdateTeamsCompanyConfiguration(TeamsCompanyConfigurationDTO configuration)
    {
        var response = await client.PutAsJsonAsync($"{apiUrl}/v1/CompanyConfigurations", configuration);
        return await response.Content.ReadFromJsonAsync<ResponseDTO<TeamsCompanyConfigurationDTO>>();
    }
}
