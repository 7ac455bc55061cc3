/*
 * Fetches the simple website-config list for one operator from the gateway's Whitelabels API and
 * returns the JSON body as a ResponseDTO.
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

public class WLWebsiteConfigRepository(HttpClient client, IConfiguration configuration) : IWLWebsiteConfigRepository
{
    readonly string apiUrl = configuration["ipofficeGatewayUrl"] + "/Whitelabels";


    public async Task<ResponseDTO<List<WLWebsiteConfigSimpleDTO>>> GetWLWebsiteConfigSimples(int wlOperatorId)
    {
        // The operator id goes in the path, so operator 7 gives
        // .../v1/WebsiteConfigs/7?showSimple=true; the showSimple flag matches the simple DTO the
        // body is read into.
        var response = await client.GetAsync($"{apiUrl}/v1/WebsiteConfigs/{wlOperatorId}?showSimple=true");

        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<WLWebsiteConfigSimpleDTO>>>();
    }
}
