/*
 * Wraps the gateway's phone connector endpoints as create, read, update and delete calls on one
 * collection. Unlike the customer and license calls, this collection is not scoped by operator or
 * company. Each call sends one request under baseUrl/v1/phoneconnectors. On 401 or 403 it returns
 * a locally built ErrorDTO with the status code; otherwise it deserializes the response body into
 * the ResponseDTO envelope. Reads and deletes address a connector by its integer id in the path,
 * while create and update send the whole DTO as JSON.
 */
using ApiClients.VelroRaAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using VelroRaSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI
{
    public class PhoneConnectorClient : IPhoneConnectorClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public PhoneConnectorClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"] + "/integrations/velrora";
        }

        public async Task<ResponseDTO<List<PhoneConnectorDTO>>> GetPhoneConnectors()
        {
            // Lists the whole collection; no filter or paging parameters are sent.
            var response = await client.GetAsync(baseUrl + $"/v1/phoneconnectors");
            // Any status but 401 or 403 reaches ReadFromJsonAsync. A server error whose body is
            // not valid JSON therefore throws rather than returning an ErrorDTO.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<PhoneConnectorDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to get phone connectors"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<PhoneConnectorDTO>>>();
        }

        public async Task<ResponseDTO<PhoneConnectorDTO>> GetPhoneConnector(int id)
        {
            // Id 5 requests {baseUrl}/v1/phoneconnectors/5.
            var response = await client.GetAsync($"{baseUrl}/v1/phoneconnectors/{id}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<PhoneConnectorDTO>(new ErrorDTO((int)response.StatusCode, $"No access to get phone connectors"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<PhoneConnectorDTO>>();
        }

        public async Task<ResponseDTO<PhoneConnectorDTO>> CreatePhoneConnector(PhoneConnectorDTO phoneConnector)
        {
            // Posts to the collection path with a trailing slash, with the DTO serialized as the
            // JSON body.
            var response = await client.PostAsJsonAsync(baseUrl + $"/v1/phoneconnectors/", phoneConnector);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<PhoneConnectorDTO>(new ErrorDTO((int)response.StatusCode, "No access to get create phone connector"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<PhoneConnectorDTO>>();
        }

        public async Task<ResponseDTO<PhoneConnectorDTO>> UpdatePhoneConnector(PhoneConnectorDTO phoneConnector)
        {
            // The PUT URL carries no id, so the connector to update can be identified only from
            // the serialized DTO.
            var response = await client.PutAsJsonAsync(baseUrl + $"/v1/phoneconnectors/", phoneConnector);
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<PhoneConnectorDTO>(new ErrorDTO((int)response.StatusCode, "No access to get create phone connector"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<PhoneConnectorDTO>>();
        }

        public async Task<ResponseDTO> DeletePhoneConnector(int id)
        {
            // Deletes by the id in the path, and reads the result as the envelope type that has no
            // data type parameter.
            var response = await client.DeleteAsync($"{baseUrl}/v1/phoneconnectors/{id}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to delete phone connectors"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
