/*
 * Calls the gateway's recordings route to list a company's recordings in a date range, fetch one
 * recording, or download a recording file. Each request sends the caller's two token values as
 * TokenOne and TokenTwo headers. A 401 reply becomes a local ResponseDTO error with code 0. The
 * list and single fetch parse any other reply as the gateway's ResponseDTO, while the download
 * buffers a successful body into a MemoryStream.
 */
using ApiClients.RecordingAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using RecordingSystem.Contracts.DTOs;
using RecordingSystem.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.RecordingAPI
{
    public class RecordingClient : IRecordingClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public RecordingClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["jalvanoGatewayUrl"] + "/recordings";
        }

        public async Task<ResponseDTO<List<RecordingDTO>>> GetRecordings(
            int companyId, DateTime fromTime, DateTime toTime, string? search, string? passwordOne, string? passwordTwo)
        {
            // Only the date part of fromTime is kept and midnight is written as literal text, so
            // any time on a day becomes that day at 00:00:00. InvariantCulture keeps the Gregorian
            // calendar and the colon separator whatever the thread culture is.
            string fromDateParam = fromTime.ToString("yyyy-MM-dd 00:00:00", CultureInfo.InvariantCulture);
            // toTime likewise becomes the last second of its day, so the range covers whole days
            // at both ends.
            string toDateParam = toTime.ToString("yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture);

            // A null search is sent as an empty, escaped search parameter.
            string requestUrl = $"{baseUrl}/v1/Recordings/{companyId}" +
                $"?fromTime={fromDateParam}&toTime={toDateParam}&search={Uri.EscapeDataString(search ?? string.Empty)}";

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, requestUrl);
            request.Headers.Add("TokenOne", passwordOne);
            request.Headers.Add("TokenTwo", passwordTwo);

            HttpResponseMessage response = await client.SendAsync(request);

            // Only 401 is mapped here; every other status, including other failures, goes on to be
            // parsed as a ResponseDTO body.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<RecordingDTO>>(new ErrorDTO(0, "You do not have access to this company"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<RecordingDTO>>>();
        }

        public async Task<ResponseDTO<RecordingDTO>> GetRecording(
            int companyId, int id, string? passwordOne, string? passwordTwo)
        {
            string requestUrl = $"{baseUrl}/v1/Recordings/{companyId}/{id}";

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, requestUrl);
            request.Headers.Add("TokenOne", passwordOne);
            request.Headers.Add("TokenTwo", passwordTwo);

            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<RecordingDTO>(new ErrorDTO(0, "You do not have access to this company"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<RecordingDTO>>();
        }

        public async Task<ResponseDTO<MemoryStream>> DownloadFile(int companyId, int id, RecordingDownloadPurpose purpose, string? passwordOne, string? passwordTwo,
            string privateIP, string publicIP)
        {
            // The purpose enum goes on the query as its integer value.
            string requestUrl = $"{baseUrl}/v1/Recordings/{companyId}/{id}/Download?purpose={(int)purpose}";

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, requestUrl);
            request.Headers.Add("TokenOne", passwordOne);
            request.Headers.Add("TokenTwo", passwordTwo);
            // Both client IP strings are forwarded as custom headers alongside the tokens.
            request.Headers.Add("X-PublicClientIP", publicIP);
            request.Headers.Add("X-PrivateClientIP", privateIP);

            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<MemoryStream>(new ErrorDTO(0, "You do not have access to this company"));
            }
            else if (!response.IsSuccessStatusCode)
            {
                // A failure body other than 401 is read as the non-generic ResponseDTO, and its
                // Errors are copied into the typed result.
                ResponseDTO errors = await response.Content.ReadFromJsonAsync<ResponseDTO>();
                return new ResponseDTO<MemoryStream>(errors.Errors);
            }

            // The whole file is buffered in memory, and the caller receives and owns this stream.
            MemoryStream stream = new MemoryStream();
            await response.Content.CopyToAsync(stream);
            // Rewinding is needed because CopyToAsync leaves the position at the end, where a
            // reader would get no bytes.
            stream.Position = 0;
            return new ResponseDTO<MemoryStream>(stream);
        }
    }
}
