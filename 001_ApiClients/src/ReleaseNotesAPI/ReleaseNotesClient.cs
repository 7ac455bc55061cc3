/*
 * Wraps the ERP service's release-note REST routes under the configured ErpURL. Each method builds
 * a route from that base, sends one request on the shared HttpClient, and reads the JSON body only
 * when the status is a success. A failed status never throws here; it maps to a fallback that
 * depends on the method: null for a single note, an empty list for collections, a VersionDTO with
 * an empty Version for the last-version lookup, and false for removal. The methods share no state
 * beyond the base URL and client, so they can be called in any order.
 */
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.ReleaseNotesAPI
{
    /// <summary>
    /// Callers can tell a failed status from a real result only through these fallbacks, because no
    /// status code or reason phrase is passed back.
    /// </summary>
    public class ReleaseNotesClient : IReleaseNotesClient
    {
        private readonly HttpClient httpClient;
        private readonly string erpUrl;

        public ReleaseNotesClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // Read once at construction. A missing key gives null, which interpolates as empty, so
            // routes would then start at "/api/ReleaseNotes".
            erpUrl = configuration["ErpURL"];
        }

        public async Task<ReleaseNoteDTO> CreateReleaseNote(ReleaseNoteDTO releaseNote)
        {
            // Posts the serialized note to the collection route, which has a trailing slash, and
            // reads the created note back as the server returns it.
            var requestUri = $"{erpUrl}/api/ReleaseNotes/";

            var response = await httpClient.PostAsJsonAsync<ReleaseNoteDTO>(requestUri, releaseNote);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            var result = await response.Content.ReadFromJsonAsync<ReleaseNoteDTO>();
            return result;
        }

        public async Task<VersionDTO> GetLastVersion(int softwareId)
        {
            // For softwareId 7 the request goes to {erpUrl}/api/ReleaseNotes/7/LastestVersion,
            // with the segment spelled exactly as it stands here.
            var requestUri = $"{erpUrl}/api/ReleaseNotes/{softwareId}/LastestVersion";

            var response = await httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                // An empty Version, not a null object, is returned on failure, so callers get a
                // VersionDTO in every case.
                return new VersionDTO { Version = string.Empty };
            }

            var result = await response.Content.ReadFromJsonAsync<VersionDTO>();
            return result;
        }

        public async Task<ReleaseNoteDTO> GetReleaseNote(int releaseId)
        {
            var requestUri = $"{erpUrl}/api/ReleaseNotes/{releaseId}";

            var response = await httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            var result = await response.Content.ReadFromJsonAsync<ReleaseNoteDTO>();
            return result;
        }

        public async Task<List<ReleaseNoteDTO>> GetReleaseNotes(int softwareId)
        {
            // The software id goes in the query of the collection route; the path "/{id}" is the
            // route of a single note by its release id (GetReleaseNote).
            var requestUri = $"{erpUrl}/api/ReleaseNotes?softwareId={softwareId}";

            var response = await httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                // A failed status yields an empty list, so a caller cannot tell "no notes" from an
                // error.
                return new List<ReleaseNoteDTO>();
            }

            var result = await response.Content.ReadFromJsonAsync<List<ReleaseNoteDTO>>();
            return result;
        }

        public async Task<List<ReleaseNoteDTO>> GetReleaseNotes(int softwareId, string version)
        {
            // The version string becomes a path segment as given. For softwareId 3 and version
            // "1.2" the route is {erpUrl}/api/ReleaseNotes/3/1.2.
            var requestUri = $"{erpUrl}/api/ReleaseNotes/{softwareId}/{version}";

            var response = await httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                return new List<ReleaseNoteDTO>();
            }

            var result = await response.Content.ReadFromJsonAsync<List<ReleaseNoteDTO>>();
            return result;
        }

        public async Task<ReleaseNoteDTO> UpdateReleaseNote(ReleaseNoteDTO releaseNote)
        {
            // The route takes its id from the note itself, so releaseNote must not be null and its
            // Id must name the note being replaced.
            var requestUri = $"{erpUrl}/api/ReleaseNotes/{releaseNote.Id}";

            var response = await httpClient.PutAsJsonAsync<ReleaseNoteDTO>(requestUri, releaseNote);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            var result = await response.Content.ReadFromJsonAsync<ReleaseNoteDTO>();
            return result;
        }

        public async Task<bool> RemoveReleaseNote(int releaseNoteId)
        {
            var requestUri = $"{erpUrl}/api/ReleaseNotes/{releaseNoteId}";

            // Only the status matters here; any response body is ignored.
            var response = await httpClient.DeleteAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                return false;
            }

            return true;
        }

        public async Task<List<ReleaseNoteDTO>> GetLastestReleaseNotes(int softwareId)
        {
            // Differs from GetLastVersion in its final segment "Lastest" and in returning notes
            // rather than a version; a failure again gives an empty list.
            var requestUri = $"{erpUrl}/api/ReleaseNotes/{softwareId}/Lastest";

            var response = await httpClient.GetAsync(requestUri);

            if (!response.IsSuccessStatusCode)
            {
                return new List<ReleaseNoteDTO>();
            }

            var result = await response.Content.ReadFromJsonAsync<List<ReleaseNoteDTO>>();
            return result;
        }
    }
}
