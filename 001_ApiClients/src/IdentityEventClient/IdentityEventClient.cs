/*
 * Creates, reads, updates and removes scheduled events for employees under the IdentityURL base.
 * Every method maps a 500 or 404 status to an EventResponse built from the fixed "Could not get
 * service!" text. Any other status, including failures such as 400, is deserialized from the body
 * as an EventResponse. The route /api/Events/{id} takes an employee ID for POST and GET, and an
 * event ID for DELETE.
 */
using IdentityService.DTO;
using IdentityService.DTO.Enums;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.IdentityEventClient
{
    public class IdentityEventClient : IIdentityEventClient
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl;

        public IdentityEventClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            this.apiUrl = configuration["IdentityURL"];
        }

        public async Task<EventResponse<EventDTO>> CreateEvent(int employeeId, EventType eventType, DateTime executionDate, bool removeWLUsers)
        {
            // The employee ID is not part of this body; it travels in the route below.
            var body = new CreateEventRequest()
            {
                Type = eventType,
                ExecutionDate = executionDate,
                RemoveWLUsers = removeWLUsers
            };
            var requestUri = $"{apiUrl}/api/Events/{employeeId}";
            var response = await httpClient.PostAsJsonAsync(requestUri, body);

            // A 404 is reported with the same service message as a 500, so the caller cannot tell
            // a missing resource from a failing service.
            if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.NotFound)
            {
                return new EventResponse<EventDTO>("Could not get service!");
            }

            return await response.Content.ReadFromJsonAsync<EventResponse<EventDTO>>();
        }

        public async Task<EventResponse<List<EventDTO>>> GetEvents(int employeeId)
        {
            var requestUri = $"{apiUrl}/api/Events/{employeeId}";
            var response = await httpClient.GetAsync(requestUri);
            if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.NotFound)
            {
                return new EventResponse<List<EventDTO>>("Could not get service!");
            }

            return await response.Content.ReadFromJsonAsync<EventResponse<List<EventDTO>>>();
        }

        public async Task<EventResponse<EventDTO>> GetEvent(int eventId)
        {
            // The extra "id" segment keeps this single-event GET apart from the per-employee list
            // route.
            var requestUri = $"{apiUrl}/api/Events/id/{eventId}";
            var response = await httpClient.GetAsync(requestUri);
            if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.NotFound)
            {
                return new EventResponse<EventDTO>("Could not get service!");
            }

            return await response.Content.ReadFromJsonAsync<EventResponse<EventDTO>>();
        }

        public async Task<EventResponse<EventDTO>> UpdateEvent(EventDTO updatedEvent)
        {
            var requestUri = apiUrl + "/api/Events";
            // The body alone identifies the event to change, since the route has no ID.
            var response = await httpClient.PutAsJsonAsync(requestUri, updatedEvent);
            if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.NotFound)
            {
                return new EventResponse<EventDTO>("Could not get service!");
            }

            return await response.Content.ReadFromJsonAsync<EventResponse<EventDTO>>();
        }

        public async Task<EventResponse> RemoveEvent(int eventId)
        {
            var requestUri = $"{apiUrl}/api/Events/{eventId}";
            // This has the same route shape as create and list, but here the number is an event
            // ID, not an employee ID.
            var response = await httpClient.DeleteAsync(requestUri);
            if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.NotFound)
            {
                return new EventResponse("Could not get service!");
            }

            return await response.Content.ReadFromJsonAsync<EventResponse>();
        }
    }
}
