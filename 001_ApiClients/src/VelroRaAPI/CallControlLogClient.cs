/*
 * Fetches call-control logs for one operator and company over a date range, and widens the range
 * to whole days before sending it.
 */
using ApiClients.VelroRaAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using VelroRaSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
namespace ApiClients.VelroRaAPI;
/// <summary>
/// Client for call-control logs from the call-routing integration, reached through the gateway's
/// /integrations/velrora route.
/// </summary>
public class CallControlLogClient : ICallControlLogClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;
    public CallControlLogClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        baseUrl = configuration["jalvanoGatewayUrl"] + "/integrations/velrora";
    }
    /// <summary>
    /// Both dates lose their time of day. fromDate is sent as its calendar date at 00:00:00 and
    /// toDate as its date at 23:59:59, so a toDate at 10:00 still covers the rest of that day. No
    /// offset is sent, and the values are not URL-escaped.
    /// </summary>
    public async Task<ResponseDTO<List<CallControlLogDTO>>> GetCallControlLogs(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate)
    {
        var response = await client.GetAsync($"{baseUrl}/v1/CallControls/{wlOperatorId}/{companyId}?fromDate={fromDate:yyyy-MM-dd'T00:00:00'}&toDate={toDate:yyyy-MM-dd'T23:59:59'}");
        // A 401 or 403 becomes a ResponseDTO with an ErrorDTO and a fixed message; any other
        // status, success or not, is read from the body.
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<List<CallControlLogDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get web hook call logs"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<CallControlLogDTO>>>();
    }
}
