/*
 * Reads whitelabel and department lists from the ERP service named by the ErpURL setting. Each
 * path starts with its own slash, so the setting is used without a trailing one. On a failed
 * status GetWhitelabels returns null while GetDepartments returns an empty list, so callers must
 * check the two differently.
 */
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.WhitelabelAPI;

public class WLClient : IWLClient
{
    private readonly HttpClient httpClient;
    private string erpUrl;

    public WLClient(HttpClient client, IConfiguration configuration)
    {
        httpClient = client;
        erpUrl = configuration["ErpURL"];
    }

    public async Task<List<WLOperatorDTO>> GetWhitelabels()
    {
        var requestUri = $"{erpUrl}/api/Whitelabel/GetWhitelabels";
        HttpResponseMessage response = await httpClient.GetAsync(requestUri);
        if (response.IsSuccessStatusCode)
        {
            // The body is a bare JSON list, not a ResponseDTO envelope.
            return await response.Content.ReadFromJsonAsync<List<WLOperatorDTO>>();
        }

        return null;
    }

    public async Task<List<DepartmentDTO>> GetDepartments()
    {
        HttpResponseMessage response = await httpClient.GetAsync($"{erpUrl}/api/Task/Departments");
        if (response.IsSuccessStatusCode)
        {
            return await response.Content.ReadFromJsonAsync<List<DepartmentDTO>>();
        }

        return new List<DepartmentDTO>();
    }
}
