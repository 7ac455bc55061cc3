/*
 * Calls the warehouse service over HTTP, building each URL from the WarehouseUrl setting plus a
 * path and query, and returns ResponseDTO envelopes. Most reads check the status first and turn a
 * failure into an error envelope with code 0 and a fixed message. A successful response then goes
 * through HelperMethods.ProcessResponseDTO, which can still throw if the body reports errors. Some
 * methods read the body themselves and so return reported errors instead of throwing. The base URL
 * is prefixed with no separator, so it must end in a slash for paths such as office/... to join.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Warehouse.Contracts.DTO;

namespace ApiClients.WarehouseAPI;

public class WarehouseClient : IWarehouseClient
{
    private readonly HttpClient client;
    private readonly string baseUrl;
    public WarehouseClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        baseUrl = configuration["WarehouseUrl"];
    }

    /// <summary>
    /// A GET marks the note as printed. The body is never read, so success means only a 2xx status,
    /// returned as Data true.
    /// </summary>
    public async Task<ResponseDTO<bool>> SetPackageSlipAsPrinted(int deliveryNoteId)
    {
        string uri = $"{baseUrl}office/DeliveryNotes/SetPrinted?deliveryNoteId={deliveryNoteId}";
        HttpResponseMessage response = await client.GetAsync(uri);
        if(!response.IsSuccessStatusCode)
        {
            return new ResponseDTO<bool>(new ErrorDTO(0, "Could not set package slip as printed"));
        }
        return new ResponseDTO<bool>(true){Success = true};
    }

    public async Task<ResponseDTO<List<DeliveryNoteDTO>>> GetDeliveryNotesForOrder(int orderId)
    {
        string uri = $"{baseUrl}office/DeliveryNotes/GetDeliveryNotes?orderId={orderId}";
        HttpResponseMessage response = await client.GetAsync(uri);
        // The status is not checked here. ProcessResponseDTO turns a 401 or 403 into an error
        // envelope, and any other failure depends on what the body holds.
        return await HelperMethods.ProcessResponseDTO<List<DeliveryNoteDTO>>(response);
    }

    public async Task<ResponseDTO<DeliveryNoteDTO>> GetDeliveryNote(int deliveryNoteId)
    {
        string uri = $"{baseUrl}office/DeliveryNotes/GetOrderByDeliveryNoteID?id={deliveryNoteId}";
        HttpResponseMessage response = await client.GetAsync(uri);
        return await HelperMethods.ProcessResponseDTO<DeliveryNoteDTO>(response);
    }

    public async Task<ResponseDTO<string>> GetLocationName(int deliveryNoteId)
    {
        HttpResponseMessage response = await client.GetAsync($"{baseUrl}office/Location/GetLocationName?deliveryNoteId={deliveryNoteId}");
        if(!response.IsSuccessStatusCode)
        {
            return new ResponseDTO<string>(new ErrorDTO(0, "Location not found"));
        }
        var data = await HelperMethods.ProcessResponseDTO<string>(response);
        // Only Data is kept from the processed envelope and wrapped in a new one, so the service
        // envelope's other fields are not passed on.
        return new ResponseDTO<string>(data.Data);
    }

    public async Task<ResponseDTO<List<LocationDTO>>> GetLocations(int wloperator)
    {
        HttpResponseMessage response = await client.GetAsync($"{baseUrl}office/Location?wlOperator={wloperator}&getInactive=false");
        if(!response.IsSuccessStatusCode)
        {
            return new ResponseDTO<List<LocationDTO>>(new ErrorDTO(0, "Location not found"));
        }
        var data = await HelperMethods.ProcessResponseDTO<List<LocationDTO>>(response);
        // Same pattern as GetLocationName: failure status gives a fixed error, success rewraps
        // only Data.
        return new ResponseDTO<List<LocationDTO>>(data.Data);
    }

    public async Task<ResponseDTO<List<ProductDTO>>> GetProductsWithUniqueIds()
    {
        HttpResponseMessage response = await client.GetAsync(baseUrl + "office/Product/UniqueIdProducts");
        if(!response.IsSuccessStatusCode)
        {
            return new ResponseDTO<List<ProductDTO>>(new ErrorDTO(0, "Kunne ikke få fat i produkter"));
        }
        var data = await HelperMethods.ProcessResponseDTO<List<ProductDTO>>(response);
        return new ResponseDTO<List<ProductDTO>>(data.Data);
    }

    public async Task<ResponseDTO<List<ProductDTO>>> GetAllNoUniqueProducts(int wloperator)
    {
        HttpResponseMessage response = await client.GetAsync($"{baseUrl}office/Product/GetAllNoUniqueProducts?wloperator={wloperator}");
        if(!response.IsSuccessStatusCode)
        {
            return new ResponseDTO<List<ProductDTO>>(new ErrorDTO(0, "Kunne ikke få fat i producter"));
        }
        var data = await HelperMethods.ProcessResponseDTO<List<ProductDTO>>(response);
        return new ResponseDTO<List<ProductDTO>>(data.Data);
    }

    public async Task<ResponseDTO<List<WareDTO>>> GetWaresByUniqueId(int wloperator, string uniqueID)
    {
        HttpResponseMessage response = await client.GetAsync($"{baseUrl}office/Ware/GetWaresByUniqueId?wloperator={wloperator}&uniqueID={uniqueID}");
        if(!response.IsSuccessStatusCode)
        {
            return new ResponseDTO<List<WareDTO>>(new ErrorDTO(0, "Kunne ikke få fat i ware"));
        }
        var data = await HelperMethods.ProcessResponseDTO<List<WareDTO>>(response);
        return new ResponseDTO<List<WareDTO>>(data.Data);
    }

    public async Task<ResponseDTO<DeliveryNoteDTO>> CreateDeliveryNote(int wlOperator, DeliveryNoteDTO deliveryNote)
    {
        // Serialized with default System.Text.Json options, so property names keep their declared
        // casing; the bytes are then sent as UTF-8 with an application/json content type.
        var content = System.Text.Json.JsonSerializer.Serialize(deliveryNote);
        var buffer = System.Text.Encoding.UTF8.GetBytes(content);
        var byteContent = new ByteArrayContent(buffer);
        byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
        var url = $"{baseUrl}office/DeliveryNotes/CreateDeliveryNote?wloperator={wlOperator}";
        HttpResponseMessage response = await client.PostAsync(url, byteContent);
        // On failure the error message is the status name; for example, a 400 gives "BadRequest".
        // The parameterless ErrorDTO is used, so no code is set here.
        if (!response.IsSuccessStatusCode) return new ResponseDTO<DeliveryNoteDTO>(new ErrorDTO(){Message = response.StatusCode.ToString()});
        // Read without the shared options. ReadFromJsonAsync then uses its web defaults, which
        // also match property names case-insensitively.
        return await response.Content.ReadFromJsonAsync<ResponseDTO<DeliveryNoteDTO>>();
    }

    public async Task<ResponseDTO> DeleteDelivertNotes(int wlOperator, int orderId)
    {
        HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}office/DeliveryNotes/DeleteOrdersDeliveryNotes?wloperator={wlOperator}&orderId={orderId}");
        // The handling is reversed from the read methods: a failed delete returns the service's
        // own envelope from the body, while a successful one ignores the body and returns new
        // ResponseDTO(true).
        if (!response.IsSuccessStatusCode) return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        return new ResponseDTO(true);
    }

    public async Task<ResponseDTO<List<WareOverviewDTO>>> GetWaresQuantity(int wlOperator)
    {
        HttpResponseMessage response = await client.GetAsync($"{baseUrl}office/Ware/GetWaresQuantity?wlOperator={wlOperator}");
        if(!response.IsSuccessStatusCode)
        {
            return new ResponseDTO<List<WareOverviewDTO>>(new ErrorDTO(0, "Kunne ikke få fat i ware"));
        }
        // Read directly rather than through HelperMethods, so errors reported in a successful
        // response's body are returned, not thrown.
        return await response.Content.ReadFromJsonAsync<ResponseDTO<List<WareOverviewDTO>>>();
    }
}
