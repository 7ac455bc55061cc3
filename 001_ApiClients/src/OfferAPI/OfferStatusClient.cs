/*
 * Lists, creates, updates and deletes offer statuses through the gateway; no route carries an
 * operator or company scope. Each method makes one call through the injected HttpClient. A 401 or
 * 403 returns a locally built ErrorDTO; any other reply has its JSON body read as a ResponseDTO.
 * Create and update send the whole DTO as JSON, so on update the record to change is named only
 * inside the DTO. Delete puts the id in the path.
 */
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
    public class OfferStatusClient : IOfferStatusClient
    {
        private readonly HttpClient client;
        /// <summary>
        /// The configured gateway root plus "/offers"; every route below it starts with
        /// "/v1/OfferStatuses".
        /// </summary>
        private readonly string baseUrl;

        public OfferStatusClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = $"{configuration["jalvanoGatewayUrl"]}/offers";
        }

        public async Task<ResponseDTO<List<OfferStatusDTO>>> GetOfferStatuses() {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/OfferStatuses/");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden) {
                return new ResponseDTO<List<OfferStatusDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to OfferStatuses endpoint"));
            } else {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OfferStatusDTO>>>();
            }
        }
        
        
        /// <summary>
        /// POSTs to the collection path without a trailing slash, while the list and update calls
        /// include one: ".../OfferStatuses" versus ".../OfferStatuses/".
        /// </summary>
        public async Task<ResponseDTO<OfferStatusDTO>> CreateOfferStatus(OfferStatusDTO dto) {
            HttpResponseMessage response = await client.PostAsJsonAsync($"{baseUrl}/v1/OfferStatuses", dto);
            
            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden) {
                return new ResponseDTO<OfferStatusDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create OfferStatuses endpoint"));
            } else {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OfferStatusDTO>>();
            }
        }

        /// <summary>
        /// PUTs a whole OfferStatusDTO to the statuses collection. This differs from
        /// OfferClient.UpdateOfferStatus, which changes one offer's status id through a query
        /// string.
        /// </summary>
        public async Task<ResponseDTO<OfferStatusDTO>> UpdateOfferStatus(OfferStatusDTO dto) {
            HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/v1/OfferStatuses/", dto);

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden) {
                return new ResponseDTO<OfferStatusDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create OfferStatuses endpoint"));
            } else {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OfferStatusDTO>>();
            }
        }
        
        /// <summary>
        /// For id 9 this sends DELETE "{baseUrl}/v1/OfferStatuses/9". The body is always parsed, so
        /// a success must still return a JSON envelope.
        /// </summary>
        public async Task<ResponseDTO> DeleteOfferStatus(int OfferStatusId) {
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/v1/OfferStatuses/{OfferStatusId}");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden) {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to delete OfferStatuses endpoint"));
            } else {
                return await response.Content.ReadFromJsonAsync<ResponseDTO>();
            }
        }

    }
}
