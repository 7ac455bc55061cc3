/*
 * Fetches the whitelabel operator list from the gateway's Whitelabels API and deserializes the
 * JSON body straight into the shared ResponseDTO wrapper, with no separate status-code check.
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

public class WLOperatorRepository(HttpClient client, IConfiguration configuration) : IWLOperatorRepository
{
    /// <summary>
    /// Built once per instance from configuration; if the key is missing, null concatenates as
    /// empty and only "/Whitelabels" remains.
    /// </summary>
    readonly string apiUrl = configuration["ipofficeGatewayUrl"] + "/Whitelabels";

    public async Task<ResponseDTO<List<WLOperatorSimpleDTO>>> GetWlOperators()
    {
        var response = await client.GetAsync($"{apiUrl}/v1/WLOperators/?showSimple=true");

        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<WLOperatorSimpleDTO>>>();
    }
}
