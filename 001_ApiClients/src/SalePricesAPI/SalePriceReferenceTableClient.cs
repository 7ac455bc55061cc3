/*
 * Manages sale price reference tables through the gateway's "/saleprices" route, with list,
 * get-by-id, create, update and delete calls. Unlike the reseller clients, no route here carries
 * an operator or company id. Each call maps a 401 or 403 to a ResponseDTO holding an ErrorDTO with
 * that status and a fixed message. Otherwise it deserializes the body as the returned ResponseDTO,
 * whatever the status.
 */
using ApiClients.SalePricesAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using SalesPricesSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.SalePricesAPI;

public class SalePriceReferenceTableClient : ISalePriceReferenceTableClient
{
    private readonly HttpClient client;
    private readonly string apiUrl;

    public SalePriceReferenceTableClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        apiUrl = configuration["jalvanoGatewayUrl"] + "/saleprices";
    }
    public async Task<ResponseDTO<List<SalePriceReferenceTableDTO>>> GetSalePriceReferenceTables()
    {
        var response = await client.GetAsync(apiUrl + "/v1/SalePriceReferences");
        if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return new ResponseDTO<List<SalePriceReferenceTableDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get sale price references"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SalePriceReferenceTableDTO>>>();
    }
    public async Task<ResponseDTO<SalePriceReferenceTableDTO>> GetSalePriceReferenceTable(int id)
    {
        // For id 9 the request goes to {apiUrl}/v1/SalePriceReferences/9. Its 401/403 message
        // matches the list call's, so the two cannot be told apart by message.
        var response = await client.GetAsync($"{apiUrl}/v1/SalePriceReferences/{id}");
        if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return new ResponseDTO<SalePriceReferenceTableDTO>(new ErrorDTO((int)response.StatusCode, "No access to get sale price references"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<SalePriceReferenceTableDTO>>();
    }
    public async Task<ResponseDTO<SalePriceReferenceTableDTO>> CreateSalePriceReferenceTable(SalePriceReferenceTableDTO dto)
    {
        // Create and update share the collection route and differ only in HTTP verb. The created
        // table is read back from the response.
        var response = await client.PostAsJsonAsync(apiUrl + "/v1/SalePriceReferences", dto);
        if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return new ResponseDTO<SalePriceReferenceTableDTO>(new ErrorDTO((int)response.StatusCode, "No access to create sale price references"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<SalePriceReferenceTableDTO>>();
    }

    public async Task<ResponseDTO<SalePriceReferenceTableDTO>> UpdateSalePriceReferenceTable(SalePriceReferenceTableDTO dto)
    {
        // No id goes in the route, so the table to update is identified only by the fields of dto.
        var response = await client.PutAsJsonAsync(apiUrl + "/v1/SalePriceReferences", dto);
        if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return new ResponseDTO<SalePriceReferenceTableDTO>(new ErrorDTO((int)response.StatusCode, "No access to update sale price references"));
        }
        return await response.Content.ReadFromJsonAsync<ResponseDTO<SalePriceReferenceTableDTO>>();
    }

    public async Task<ResponseDTO> DeleteSalePriceReferenceTable(int id)
    {
        HttpResponseMessage response = await client.DeleteAsync($"{apiUrl}/v1/SalePriceReferences/{id}");
        if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
        {
            return new ResponseDTO(new ErrorDTO((int)response.StatusCode, "No access to delete sale price references"));
        }
        // The body is read as the non-generic ResponseDTO because delete returns no table.
        return await response.Content.ReadFromJsonAsync<ResponseDTO>();
    }
}
