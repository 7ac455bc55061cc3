/*
 * Calls the calendar service through the gateway in the "jalvanoGatewayUrl" setting, joining it
 * with the fixed service path and a per-call path. Both methods send one GET and read the body
 * only when its media type is application/json. Otherwise they fall back, each in its own way.
 */
using CalendarService.Contracts.DTOs;
using CalendarService.Contracts.Enums;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.CalendarAPI
{
    public class CalendarClient : ICalendarClient
    {
        private readonly HttpClient httpClient;
        private string gatewayURL;
        private string servicePath = "/Calendars/v1";
        private string CalendarCompaniesPath = "/CalendarCompanies";
        private string validateCalendarPath = "/ValidateCalendars";
        public CalendarClient(HttpClient client, IConfiguration config)
        {
            httpClient = client;
            gatewayURL = config["jalvanoGatewayUrl"];
        }

        public async Task<ResponseDTO<CalendarCompanyDTO>> GetCalendarCompany(int companyId)
        {
            var requestURI = $"{gatewayURL}{servicePath}{CalendarCompaniesPath}/{companyId}";

            var request = new HttpRequestMessage(HttpMethod.Get, requestURI);

            var response = await httpClient.SendAsync(request);

            // The status code is not checked, so a JSON error body is still parsed as a
            // ResponseDTO. Any reply that is not JSON makes this method return null.
            if (response?.Content?.Headers?.ContentType?.MediaType == "application/json")
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO<CalendarCompanyDTO>>();
            }

            return null;
        }
        /// <summary>
        /// Every parameter is escaped and sent even when empty, so the service receives empty
        /// strings, never absent keys; username is sent as calendarEmail. The password goes in the
        /// "Password" header, not the query string, so it is not written to URL logs.
        /// </summary>
        public async Task<ResponseDTO> ValidateCalendar(CalendarType calendarType, string userEmail, string url = null, string username = null, string password = null, string tenantId = null)
        {
            var requestURI = $"{gatewayURL}{servicePath}{validateCalendarPath}?calendarType={(int)calendarType}&userEmail={Uri.EscapeDataString(userEmail ?? string.Empty)}&url={Uri.EscapeDataString(url ?? string.Empty)}&calendarEmail={Uri.EscapeDataString(username ?? string.Empty)}&tenantId={Uri.EscapeDataString(tenantId ?? string.Empty)}";

            var request = new HttpRequestMessage(HttpMethod.Get, requestURI);
            request.Headers.Add("Password", Uri.EscapeDataString(password ?? string.Empty));

            var response = await httpClient.SendAsync(request);
            if (response?.Content?.Headers?.ContentType?.MediaType == "application/json")
            {
                return await response.Content.ReadFromJsonAsync<ResponseDTO>();
            }
            // A reply that is not JSON becomes a failed ResponseDTO instead of null, so callers of
            // this method need no null check.
            return new ResponseDTO(false);
        }
    }
}
