using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using TeamsPresence.Contracts.DTOs;
using TeamsPresence.Interfaces.Repositories;

namespace TeamsPresence.Repositories;

/// <summary>
/// Reads presence changes from the Teams presence service, by date range or by staff member.
/// </summary>
public class PresenceLogRepository : IPresenceLogRepository
{
    private readonly HttpClient client;
    private readonly string apiUrl;

    public PresenceLogRepository(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        apiUrl = configuration["jalvanoGatewayUrl"] + "/Teams";
    }

    public async Task<ResponseDTO<List<PresenceLogDTO>>> GetPresenceLogs(int companyId, DateTime fromDate, DateTime toDate)
    {
        // The dates travel as round-trip ("o") strings, so their kind (UTC) is kept.
        var from = Uri.EscapeDataString(fromDate.ToString("o"));
        var to = Uri.EscapeDataString(toDate.ToString("o"));
        var response = await client.GetAsync($"{apiUrl}/v1/PresenceLogs/{companyId}?fromDate={from}&toDate={to}");
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<PresenceLogDTO>>>();
    }

    public async Task<ResponseDTO<List<PresenceLogDTO>>> GetPresenceLogs(int companyId, int employeeId)
    {
        var response = await client.GetAsync($"{apiUrl}/v1/PresenceLogs/{companyId}/Employees/{employeeId}");
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<PresenceLogDTO>>>();
    }
}
