/*
 * Sends each value call over the injected HttpClient and reads the JSON reply body as a
 * ResponseDTO of the contract type. The base address is read once from configuration when the
 * repository is built and is shared by all calls. As a single instance, the repository keeps that
 * address for the container's lifetime. Reads and deletes put the operator, config and value ids
 * in the path; creates and updates put only the operator id there and send the value as the JSON
 * body.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using WhitelabelService.Contracts.DTOs;
using WhitelabelsWPF.Interfaces.Repositories;

namespace WhitelabelsWPF.Repositories;

/// <summary>
/// Gateway calls for the values of a website config, at X/Whitelabels/v1/WebsiteConfigValues: a
/// read or delete names the operator, the website config and the value; a create or update names
/// the operator and sends the value, which carries its website config id.
/// </summary>
public class WLWebsiteConfigValueRepository(HttpClient client, IConfiguration configuration) : IWLWebsiteConfigValueRepository
{
    /// <summary>
    /// With a configured base of B, calls go to B/Whitelabels/v1/WebsiteConfigValues/...; for
    /// example, operator 3, config 7 and value 12 give B/Whitelabels/v1/WebsiteConfigValues/3/7/12.
    /// </summary>
    readonly string apiUrl = configuration["ipofficeGatewayUrl"] + "/Whitelabels";

    public async Task<ResponseDTO<List<WLWebsiteConfigValueDTO>>> GetWLWebsiteConfigValues(int wlOperatorId, int wlWebsiteConfigId)
    {
        var response = await client.GetAsync($"{apiUrl}/v1/WebsiteConfigValues/{wlOperatorId}/{wlWebsiteConfigId}");

        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<WLWebsiteConfigValueDTO>>>();
    }

    public async Task<ResponseDTO<WLWebsiteConfigValueDTO>> GetWLWebsiteConfigValue(int wlOperatorId, int wlWebsiteConfigId, int id)
    {
        var response = await client.GetAsync($"{apiUrl}/v1/WebsiteConfigValues/{wlOperatorId}/{wlWebsiteConfigId}/{id}");

        return await response.Content.ReadFromJsonAsync<ResponseDTO<WLWebsiteConfigValueDTO>>();
    }

    public async Task<ResponseDTO<WLWebsiteConfigValueDTO>> CreateWLWebsiteConfigValue(int wlOperatorId, WLWebsiteConfigValueDTO dto)
    {
        var response = await client.PostAsJsonAsync($"{apiUrl}/v1/WebsiteConfigValues/{wlOperatorId}", dto);

        return await response.Content.ReadFromJsonAsync<ResponseDTO<WLWebsiteConfigValueDTO>>();
    }

    public async Task<ResponseDTO<WLWebsiteConfigValueDTO>> UpdateWLWebsiteConfigValue(int wlOperatorId, WLWebsiteConfigValueDTO dto)
    {
        // Update uses PUT on the same path as create's POST, so the ids carried inside the value
        // pick what is changed.
        var response = await client.PutAsJsonAsync($"{apiUrl}/v1/WebsiteConfigValues/{wlOperatorId}", dto);

        return await response.Content.ReadFromJsonAsync<ResponseDTO<WLWebsiteConfigValueDTO>>();
    }

    public async Task<ResponseDTO> DeleteWLWebsiteConfigValue(int wlOperatorId, int wlWebsiteConfigId, int id)
    {
        var response = await client.DeleteAsync($"{apiUrl}/v1/WebsiteConfigValues/{wlOperatorId}/{wlWebsiteConfigId}/{id}");

        return await response.Content.ReadFromJsonAsync<ResponseDTO>();
    }
}
