/*
 * Calls a set-variable service to create, read, list, update and delete set variables and to read
 * their history. Every call except create and update is scoped by company id. Each URL is the raw
 * "setvariable" setting joined to a relative path with no separator, so the setting has to end
 * with '/' for paths such as "SetVariable/3/7" to form. No status code is checked: every response
 * body, success or error, is deserialized as the matching ResponseDTO.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

using ApiClients.SetVariableServiceAPI;
using SetVariablesService.Contracts.DTOs;
using CommonDTO;

namespace ApiClients.SetVariableServiceAPI
{
    public class SetvariableAPIClient : ISetVariableAPIClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SetvariableAPIClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.client = httpClient;
            // Unlike the sale-price clients, the setting is used as it stands, with no suffix
            // added.
            this.apiUrl = configuration["setvariable"];
        }


        public async Task<ResponseDTO<SetVariableDTO>> CreateSetVariable(SetVariableDTO setVariableDTO)
        {
            // The body is serialized by hand with the default JsonSerializer options, so property
            // names keep their C# casing. It is sent as UTF-8 bytes with an application/json
            // content type and no charset parameter.
            string myContent = JsonSerializer.Serialize(setVariableDTO);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContet = new ByteArrayContent(buffer);
            byteContet.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var requestPath = "SetVariable";
            var requestUri = apiUrl + requestPath;
            var request = new HttpRequestMessage(HttpMethod.Post, requestUri);
            request.Content = byteContet;

            var response = await client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SetVariableDTO>>();
        }

        public async Task<ResponseDTO> DeleteSetVariable(int companyId, int id)
        {
            // Company id and id are joined by string concatenation, so companyId 3 and id 7 give
            // the path "SetVariable/3/7".
            var requestPath = "SetVariable/" + companyId + "/" + id;
            var response = await client.DeleteAsync(apiUrl + requestPath);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO<SetVariableDTO>> GetSetVariable(int companyId, int id)
        {
            var requestPath = "SetVariable/" + companyId + "/" + id;
            var response = await client.GetAsync(apiUrl + requestPath);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SetVariableDTO>>();
        }

        public async Task<ResponseDTO<List<SetVariableDTO>>> GetSetVariables(int companyId)
        {
            var requestPath = "SetVariable/" + companyId;
            var response = await client.GetAsync(apiUrl + requestPath);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SetVariableDTO>>>();

        }

        public async Task<ResponseDTO<SetVariableDTO>> UpdateSetVariable(SetVariableDTO setVariableDTO)
        {
            var requestPath = "SetVariable";

            string myContent = JsonSerializer.Serialize(setVariableDTO);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContet = new ByteArrayContent(buffer);
            byteContet.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var requestUri = apiUrl + requestPath;
            // Builds the same hand-made body as create, but sends it by PUT to the same
            // "SetVariable" path, so the DTO itself says which variable is updated.
            var request = new HttpRequestMessage(HttpMethod.Put, requestUri);
            request.Content = byteContet;

            var response = await client.SendAsync(request);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<SetVariableDTO>>();
        }

        public async Task<ResponseDTO<List<DataHistoryDTO>>> GetSetVariableHistory(int companyId, int id)
        {
            // History is read from a separate "dataHistory" path rather than from under
            // "SetVariable".
            var requestPath = "dataHistory/" + companyId + "/" + id;
            var response = await client.GetAsync(apiUrl + requestPath);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<DataHistoryDTO>>>();
        }
    }
}
