/*
 * Calls the offers routes of an HTTP gateway and returns each result as a ResponseDTO envelope.
 * The constructor builds one base URL from configuration. Each method adds a versioned path made
 * from operator, company, order and offer ids, sends one request through the injected HttpClient,
 * and maps the reply. A 401 or 403 becomes a locally built ErrorDTO that carries that status code.
 * Any other status has its JSON body read as the envelope, so server errors reach the caller in
 * the server's own shape. Only the download method reads raw bytes, and only on success.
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
    public class OfferClient : IOfferClient
    {
        private readonly HttpClient client;
        /// <summary>
        /// The configured gateway root plus "/offers", e.g. "{gateway}/offers". If the key is
        /// missing, the indexer yields null and the value is just "/offers". That relative path can
        /// only be resolved against the HttpClient's BaseAddress.
        /// </summary>
        private readonly string baseUrl;

        public OfferClient(HttpClient client, IConfiguration configuration)
        {
            // The HttpClient is injected and kept for the object's lifetime; it is neither created
            // nor disposed here.
            this.client = client;
            baseUrl = $"{configuration["jalvanoGatewayUrl"]}/offers";
        }

        public async Task<ResponseDTO<List<OfferDTO>>> GetOffers(int wlOperatorId, int companyId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Offers/{wlOperatorId}/{companyId}");

            // Only these two statuses get a locally built error. A 404 or 500 goes to the else
            // branch, so its body must itself be a JSON ResponseDTO, or deserialization throws
            // instead of returning an error result.
            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<OfferDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to offers endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OfferDTO>>>();
            }
        }

        /// <summary>
        /// Same request as the two-id overload, but the list is narrowed to one order by adding
        /// orderId as a further path segment.
        /// </summary>
        public async Task<ResponseDTO<List<OfferDTO>>> GetOffers(int wlOperatorId, int companyId, int orderId)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Offers/{wlOperatorId}/{companyId}/{orderId}");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<OfferDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to offers endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OfferDTO>>>();
            }
        }

        /// <summary>
        /// Fetches a single offer's detail; the offer id is the last path segment, after orderId.
        /// </summary>
        public async Task<ResponseDTO<OfferDetailDTO>> GetOffer(int wlOperatorId, int companyId, int orderId, int id)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Offers/{wlOperatorId}/{companyId}/{orderId}/{id}");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<OfferDetailDTO>(new ErrorDTO((int)response.StatusCode, $"No access to offer endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OfferDetailDTO>>();
            }
        }

        /// <summary>
        /// The whole response body is buffered into a byte array before a stream is built, so the
        /// full file is held in memory at once.
        /// </summary>
        public async Task<ResponseDTO<MemoryStream>> DownloadOffer(int wlOperatorId, int companyId, int orderId, int id)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/Offers/{wlOperatorId}/{companyId}/{orderId}/{id}/Download");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<MemoryStream>(new ErrorDTO((int)response.StatusCode, $"No access to offer endpoint"));
            }
            else
            {
                // A failed download is expected to carry a JSON envelope, not file bytes. Only its
                // Errors are copied into the typed result.
                if (!response.IsSuccessStatusCode)
                {
                    ResponseDTO result = await response.Content.ReadFromJsonAsync<ResponseDTO>();
                    return new ResponseDTO<MemoryStream>(result.Errors);
                }
                else
                {
                    // On success the bytes are wrapped in a MemoryStream at position 0, so the
                    // caller reads from the start. The caller owns the stream.
                    byte[] data = await response.Content.ReadAsByteArrayAsync();
                    var stream = new MemoryStream(data);
                    stream.Seek(0, SeekOrigin.Begin);

                    return new ResponseDTO<MemoryStream>(stream);
                }
            }
        }

        /// <summary>
        /// POSTs the offer as a JSON body. The route stops at orderId, so any offer id travels only
        /// inside the DTO.
        /// </summary>
        public async Task<ResponseDTO<OfferDetailDTO>> CreateOffer(int wlOperatorId, int companyId, int orderId, OfferDetailDTO offer)
        {
            HttpResponseMessage response = await client.PostAsJsonAsync($"{baseUrl}/v1/Offers/{wlOperatorId}/{companyId}/{orderId}", offer);

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<OfferDetailDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create offer endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OfferDetailDTO>>();
            }
        }

        /// <summary>
        /// PUTs to the same route used for creation. Which offer changes depends on the DTO
        /// contents, not the URL.
        /// </summary>
        public async Task<ResponseDTO<OfferDetailDTO>> UpdateOffer(int wlOperatorId, int companyId, int orderId, OfferDetailDTO offer)
        {
            HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/v1/Offers/{wlOperatorId}/{companyId}/{orderId}", offer);

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<OfferDetailDTO>(new ErrorDTO((int)response.StatusCode, $"No access to update offer endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OfferDetailDTO>>();
            }
        }

        /// <summary>
        /// Sends no request body; the new status travels in the query string. For example, id 12
        /// with newStatusId 4 targets ".../12/ChangeStatus?newStatusId=4".
        /// </summary>
        public async Task<ResponseDTO> UpdateOfferStatus(int wlOperatorId, int companyId, int orderId, int id, int newStatusId)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, $"{baseUrl}/v1/Offers/{wlOperatorId}/{companyId}/{orderId}/{id}/ChangeStatus?newStatusId={newStatusId}");
            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to update offer endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO>();
            }
        }

        public async Task<ResponseDTO> DeleteOffer(int wlOperatorId, int companyId, int orderId, int id)
        {
            // The reply body is always parsed, so a successful delete must also answer with a JSON
            // envelope.
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/v1/Offers/{wlOperatorId}/{companyId}/{orderId}/{id}");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
            {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to create offer endpoint"));
            }
            else
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO>();
            }
        }
    }
}
