/*
 * Calls the offer-contract routes of the gateway, scoped by operator, company and offer ids, and
 * returns ResponseDTO envelopes. The base URL is built once in the constructor from the configured
 * gateway root. Each method sends one request through the injected HttpClient. A 401 or 403
 * becomes a local ErrorDTO carrying that status; any other reply has its JSON body read as the
 * envelope. Lists come at three scopes through overloads. Resend and void are PUT actions on one
 * contract, and the signed-document download returns the bytes as a stream on success.
 */
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CommonDTO;
using Microsoft.Extensions.Configuration;

using ApiClients.OfferAPI.Interfaces;
using OfferSystem.Contracts.DTOs;

namespace ApiClients.OfferAPI
{
    public class OfferContractClient : IOfferContractClient
    {
        private readonly HttpClient client;
        /// <summary>
        /// Built the same way as in the other offer clients: the configured gateway root plus
        /// "/offers", or the relative "/offers" if the key is absent.
        /// </summary>
        private readonly string baseUrl;

        public OfferContractClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = $"{configuration["jalvanoGatewayUrl"]}/offers";
        }

        /// <summary>
        /// The operator-wide list. Unlike the narrower overloads, its path ends in a slash:
        /// operator 5 requests "{baseUrl}/v1/OfferContracts/5/".
        /// </summary>
        public async Task<ResponseDTO<List<OfferContractDTO>>> GetOfferContracts(int wlOperatorId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/OfferContracts/{wlOperatorId}/");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<OfferContractDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to offer contracts endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OfferContractDTO>>>();
            }
        }

        /// <summary>
        /// Narrows the list to one company. The three list overloads differ only in how many
        /// leading id segments they send.
        /// </summary>
        public async Task<ResponseDTO<List<OfferContractDTO>>> GetOfferContracts(int wlOperatorId, int companyId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/OfferContracts/{wlOperatorId}/{companyId}");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<OfferContractDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to offer contracts endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OfferContractDTO>>>();
            }
        }

        /// <summary>
        /// Narrows the list to one offer's contracts. Here offerId is the third path segment, the
        /// slot where the offer client puts orderId.
        /// </summary>
        public async Task<ResponseDTO<List<OfferContractDTO>>> GetOfferContracts(int wlOperatorId, int companyId, int offerId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/OfferContracts/{wlOperatorId}/{companyId}/{offerId}");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<OfferContractDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to offer contracts endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OfferContractDTO>>>();
            }
        }

        /// <summary>
        /// Fetches one contract, with its own id appended after offerId.
        /// </summary>
        public async Task<ResponseDTO<OfferContractDTO>> GetOfferContract(int wlOperatorId, int companyId, int offerId, int id)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/OfferContracts/{wlOperatorId}/{companyId}/{offerId}/{id}");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<OfferContractDTO>(new ErrorDTO((int)response.StatusCode, $"No access to offer contracts endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OfferContractDTO>>();
            }
        }

        /// <summary>
        /// The JSON body is a CreateOfferContractDTO, but the reply is parsed as the full
        /// OfferContractDTO envelope.
        /// </summary>
        public async Task<ResponseDTO<OfferContractDTO>> CreateOfferContract(int wlOperatorId, int companyId, int offerId, CreateOfferContractDTO dto)
        {
            HttpResponseMessage response = await client.PostAsJsonAsync($"{baseUrl}/v1/OfferContracts/{wlOperatorId}/{companyId}/{offerId}", dto);

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<OfferContractDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create offer contract endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OfferContractDTO>>();
            }
        }

        /// <summary>
        /// Sends a PUT with no body; the contract to resend is identified entirely by the path.
        /// </summary>
        public async Task<ResponseDTO> ResendOfferContract(int wlOperatorId, int companyId, int offerId, int id)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, $"{baseUrl}/v1/OfferContracts/{wlOperatorId}/{companyId}/{offerId}/{id}/Resend");
            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to resend offer contract endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO>();
            }
        }

        /// <summary>
        /// The reason is the whole JSON body, so it is serialized as a bare JSON string. The reason
        /// duplicate goes over the wire as "duplicate" with quotes, and a null reason as the
        /// literal null.
        /// </summary>
        public async Task<ResponseDTO> VoidOfferContract(int wlOperatorId, int companyId, int offerId, int id, string reason)
        {
            HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/v1/OfferContracts/{wlOperatorId}/{companyId}/{offerId}/{id}/void", reason);

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to void offer contract endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO>();
            }
        }

        /// <summary>
        /// Works like the offer download: 401 or 403 gives a local error, other failures have their
        /// envelope's Errors copied over, and success buffers the body into a MemoryStream at
        /// position 0 that the caller owns.
        /// </summary>
        public async Task<ResponseDTO<MemoryStream>> DownloadSignedOfferContract(int wlOperatorId, int companyId, int offerId, int id)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/OfferContracts/{wlOperatorId}/{companyId}/{offerId}/{id}/Download");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<MemoryStream>(new ErrorDTO((int)response.StatusCode, $"No access to download signed offer contract endpoint"));
            }
            else
            {
                // Non-success covers statuses such as 404 or 500. Their body must be a JSON
                // ResponseDTO; if it is not, deserialization throws instead of returning an error
                // result.
                if (!response.IsSuccessStatusCode)
                {
                    ResponseDTO result = await response.Content.ReadFromJsonAsync<ResponseDTO>();
                    return new ResponseDTO<MemoryStream>(result.Errors);
                }
                else
                {
                    byte[] data = await response.Content.ReadAsByteArrayAsync();
                    var stream = new MemoryStream(data);
                    stream.Seek(0, SeekOrigin.Begin);

                    return new ResponseDTO<MemoryStream>(stream);
                }
            }
        }
    }
}
