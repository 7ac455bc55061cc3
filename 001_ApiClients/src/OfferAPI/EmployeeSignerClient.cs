/*
 * Talks to the gateway's employee-signer routes for a white-label operator, covering list, single
 * read, create, update and delete. Unlike the other offer clients, create and update carry the
 * operator id in the path as well as the signer body, and a single signer is read by operator and
 * id. Each method sends one request and turns 401 or 403 into an ErrorDTO-based ResponseDTO with
 * that status. Otherwise it deserializes whatever the server returned into the matching
 * ResponseDTO type.
 */
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using OfferSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.OfferAPI;

public class EmployeeSignerClient : IEmployeeSignerClient
{
    /// <summary>
    /// Not owned by this class: it is received in the constructor and never disposed.
    /// </summary>
    private readonly HttpClient client;
    private readonly string baseUrl;

    public EmployeeSignerClient(HttpClient client, IConfiguration configuration)
    {
        this.client = client;
        // Gateway value G yields "G/offers", so listing operator 2's signers calls
        // "G/offers/v1/EmployeeSigners/2".
        this.baseUrl = configuration["jalvanoGatewayUrl"] + "/offers";
    }

    public async Task<ResponseDTO<List<EmployeeSignerDTO>>> GetEmployeeSigners(int wlOperatorId)
    {
        var response = await client.GetAsync($"{baseUrl}/v1/EmployeeSigners/{wlOperatorId}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<List<EmployeeSignerDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to get employee signers"));
        }

        //deserialize the response content to List<EmployeeSignerDTO>
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<List<EmployeeSignerDTO>>>();
        return responseContent;
    }

    /// <summary>
    /// Shares the path shape with delete; operator 2 and signer 11 give
    /// "{baseUrl}/v1/EmployeeSigners/2/11", read here with GET.
    /// </summary>
    public async Task<ResponseDTO<EmployeeSignerDTO>> GetEmployeeSigner(int wlOperatorId, int id)
    {
        var response = await client.GetAsync($"{baseUrl}/v1/EmployeeSigners/{wlOperatorId}/{id}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<EmployeeSignerDTO>(new ErrorDTO((int)response.StatusCode, $"No access to get employee signer"));
        }

        //deserialize the response content to EmployeeSignerDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeSignerDTO>>();
        return responseContent;
    }

    public async Task<ResponseDTO<EmployeeSignerDTO>> CreateEmployeeSigner(int wlOperatorId, EmployeeSignerDTO employeeSigner)
    {
        // The operator id is taken from the argument and placed in the path, separately from
        // whatever the serialized signer contains.
        var response = await client.PostAsJsonAsync($"{baseUrl}/v1/EmployeeSigners/{wlOperatorId}", employeeSigner);

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<EmployeeSignerDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create employee signer"));
        }

        //deserialize the response content to EmployeeSignerDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeSignerDTO>>();
        return responseContent;
    }

    public async Task<ResponseDTO<EmployeeSignerDTO>> UpdateEmployeeSigner(int wlOperatorId, EmployeeSignerDTO employeeSigner)
    {
        // Update targets the same path as create and differs only in using PUT.
        var response = await client.PutAsJsonAsync($"{baseUrl}/v1/EmployeeSigners/{wlOperatorId}", employeeSigner);

        // Any status other than 401 or 403, including 404 or 500, is left to the deserialization
        // below rather than turned into an error here.
        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO<EmployeeSignerDTO>(new ErrorDTO((int)response.StatusCode, $"No access to update employee signer"));
        }

        //deserialize the response content to EmployeeSignerDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO<EmployeeSignerDTO>>();
        return responseContent;
    }

    public async Task<ResponseDTO> DeleteEmployeeSigner(int wlOperatorId, int id)
    {
        var response = await client.DeleteAsync($"{baseUrl}/v1/EmployeeSigners/{wlOperatorId}/{id}");

        if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
        {
            return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to delete employee signer"));
        }

        //deserialize the response content to ResponseDTO
        var responseContent = await response.Content.ReadFromJsonAsync<ResponseDTO>();
        return responseContent;
    }
}
