using AutoMapper;
using CommonDTO;
using CommonDTO.Extensions;
using EventManagement.Presentations;
using Microsoft.Extensions.Configuration;
using Mobiles.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace EventManagement.Services
{
    /// <summary>
    /// Calls the mobile service's event type routes under the "MobileUrl" setting and maps
    /// between MobileEventTypesDTO and MobileEventTypes in both directions.
    /// </summary>
    public class EventTypeService : IEventTypeService
    {
        private readonly HttpClient client;
        private readonly IMapper mapper;
        private readonly string url;

        public EventTypeService(HttpClient client, IConfiguration configuration, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
            // Routes are appended with no separator, so "MobileUrl" must end with a slash.
            this.url = configuration["MobileUrl"] + "MobileEvents/";
        }

        public async Task<ResponseDTO<List<MobileEventTypes>>> GetEventTypes()
        {
            var result = await client.GetAsync(url + "GetEventTypes");
            var response = await result.GetResponse<List<MobileEventTypesDTO>>();
            // Errors are passed on unchanged and nothing is mapped when the call fails.
            if (!response.Success)
            {
                return new ResponseDTO<List<MobileEventTypes>>(response.Errors);
            }

            return new ResponseDTO<List<MobileEventTypes>>(mapper.Map<List<MobileEventTypes>>(response.Data));
        }

        /// <summary>
        /// The returned type is the one mapped back from the server's answer, so the Id the
        /// service assigns replaces the one sent.
        /// </summary>
        public async Task<ResponseDTO<MobileEventTypes>> CreateEventType(MobileEventTypes eventType)
        {
            var result = await client.PostAsJsonAsync(url + "CreateEventType", mapper.Map<MobileEventTypesDTO>(eventType));
            return await MapResponse(result);
        }

        public async Task<ResponseDTO<MobileEventTypes>> UpdateEventType(MobileEventTypes eventType)
        {
            var result = await client.PutAsJsonAsync(url + "UpdateEventType", mapper.Map<MobileEventTypesDTO>(eventType));
            return await MapResponse(result);
        }

        /// <summary>
        /// Returns the service's answer as it is; there is no payload to map.
        /// </summary>
        public async Task<ResponseDTO> DeleteEventType(int id)
        {
            var result = await client.DeleteAsync(url + "DeleteEventType/" + id);
            return await result.GetResponse();
        }

        private async Task<ResponseDTO<MobileEventTypes>> MapResponse(HttpResponseMessage result)
        {
            var response = await result.GetResponse<MobileEventTypesDTO>();
            if (!response.Success)
            {
                return new ResponseDTO<MobileEventTypes>(response.Errors);
            }

            return new ResponseDTO<MobileEventTypes>(mapper.Map<MobileEventTypes>(response.Data));
        }
    }
}
