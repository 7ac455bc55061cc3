/*
 * Lists, creates, updates and deletes offer types under "{baseUrl}/v1/OfferTypes", with no
 * operator or company scope. Each call goes through the injected HttpClient. A 401 or 403 becomes
 * a local ErrorDTO carrying that status. Any other reply is deserialized from JSON as the
 * ResponseDTO envelope, so server-side errors arrive in the server's own shape. Update has no id
 * in its route and relies on the OfferTypeDTO body to say which type changes.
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
    public class OfferTypeClient : IOfferTypeClient
    {
        private readonly HttpClient client;
        /// <summary>
        /// For a configured gateway root {gateway}, this is "{gateway}/offers", so the type list is
        /// fetched from "{gateway}/offers/v1/OfferTypes/".
        /// </summary>
        private readonly string baseUrl;

        public OfferTypeClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = $"{configuration["jalvanoGatewayUrl"]}/offers";
        }

        public async Task<ResponseDTO<List<OfferTypeDTO>>> GetOfferTypes() {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/v1/OfferTypes/");

            // Only 401 and 403 are caught here. Every other status, including 404 or 500, must
            // carry a JSON envelope, or the read throws.
            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden) {
                return new ResponseDTO<List<OfferTypeDTO>>(new ErrorDTO((int)response.StatusCode, $"No access to OfferTypes endpoint"));
            } else {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OfferTypeDTO>>>();
            }
        }
        
        
        /// <summary>
        /// POSTs to the path without a trailing slash, whereas the list and update calls use one.
        /// </summary>
        public async Task<ResponseDTO<OfferTypeDTO>> CreateOfferType(OfferTypeDTO dto) {
            HttpResponseMessage response = await client.PostAsJsonAsync($"{baseUrl}/v1/OfferTypes", dto);
            
            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden) {
                return new ResponseDTO<OfferTypeDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create OfferTypes endpoint"));
            } else {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OfferTypeDTO>>();
            }
        }

        public async Task<ResponseDTO<OfferTypeDTO>> UpdateOfferType(OfferTypeDTO dto) {
            HttpResponseMessage response = await client.PutAsJsonAsync($"{baseUrl}/v1/OfferTypes/", dto);

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden) {
                return new ResponseDTO<OfferTypeDTO>(new ErrorDTO((int)response.StatusCode, $"No access to create OfferTypes endpoint"));
            } else {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<OfferTypeDTO>>();
            }
        }
        
        /// <summary>
        /// The id goes in the path: id 2 gives "{baseUrl}/v1/OfferTypes/2". The reply is read as
        /// the non-generic ResponseDTO.
        /// </summary>
        public async Task<ResponseDTO> DeleteOfferType(int OfferTypeId) {
            HttpResponseMessage response = await client.DeleteAsync($"{baseUrl}/v1/OfferTypes/{OfferTypeId}");

            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden) {
                return new ResponseDTO(new ErrorDTO((int)response.StatusCode, $"No access to delete OfferTypes endpoint"));
            } else {
                return await response.Content.ReadFromJsonAsync<ResponseDTO>();
            }
        }

    }
}
