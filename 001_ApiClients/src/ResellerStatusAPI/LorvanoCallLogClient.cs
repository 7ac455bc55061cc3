using ApiClients.ResellerStatusAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using ResellerSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
namespace ApiClients.ResellerStatusAPI;
/// <summary>
/// Client for operator call logs behind the gateway's /resellers route.
/// </summary>
public class LorvaNoCallLogClient : ILorvaNoCallLogClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;
    public LorvaNoCallLogClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        baseUrl = configuration["jalvanoGatewayUrl"] + "/resellers";
    }
    public async Task<ResponseDTO<List<LorvaNoCallLogDTO>>> GetCallLogs(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate)
    {
        // The third route segment is always the constant 1. Dates use the round-trip "O" format,
        // so full time and offset are sent, for example 2024-01-05T00:00:00.0000000Z for a UTC
        // value. They are URL-encoded, so a "+" in an offset reaches the server intact.
        var response = await client.GetAsync($"{baseUrl}/v1/CallLogs/{wlOperatorId}/{companyId}/{1}?fromDate={Uri.EscapeDataString(fromDate.ToString("O"))}&toDate={Uri.EscapeDataString(toDate.ToString("O"))}");
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<List<LorvaNoCallLogDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get lorvano call logs"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<LorvaNoCallLogDTO>>>();
    }
}
