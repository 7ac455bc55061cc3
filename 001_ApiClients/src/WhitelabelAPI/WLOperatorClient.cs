/*
 * Reads whitelabel operator data through the gateway in the jalvanoGatewayUrl setting; the
 * constructor appends /whitelabels to it once. Every method parses the body as a ResponseDTO
 * whatever the status, so failure shows only in the envelope's fields. A body that is not valid
 * JSON makes the read throw.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using WhitelabelService.Contracts.DTOs;

namespace ApiClients.WhitelabelAPI;

public class WLOperatorClient : IWLOperatorClient
{
    private readonly HttpClient client;
    private readonly string apiUrl;

    public WLOperatorClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        apiUrl = configuration["jalvanoGatewayUrl"]+"/whitelabels";
    }

    public async Task<ResponseDTO<List<WLOperatorDTO>>> GetWLOperators(bool showClosed)
    {
        // showClosed is written into the query as True or False. showSimple=false here and true in
        // GetWLOperatorsSimple select which DTO shape the same endpoint returns.
        HttpResponseMessage response = await client.GetAsync($"{apiUrl}/v1/WLOperators?showSimple=false&showClosed={showClosed}");
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<WLOperatorDTO>>>();
    }

    public async Task<ResponseDTO<List<WLOperatorSimpleDTO>>> GetWLOperatorsSimple(bool showClosed)
    {
        HttpResponseMessage response = await client.GetAsync($"{apiUrl}/v1/WLOperators?showSimple=true&showClosed={showClosed}");
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<WLOperatorSimpleDTO>>>();
    }

    public async Task<ResponseDTO<WLInvoiceSettingDTO>> GetWLInvoiceSetting(int wlOperatorId)
    {
        // The operator id is part of the path, not the query.
        HttpResponseMessage response = await client.GetAsync($"{apiUrl}/v1/WLOperators/{wlOperatorId}/InvoiceSettings");
        return await response.Content.ReadFromJsonAsync<ResponseDTO<WLInvoiceSettingDTO>>();
    }
}
