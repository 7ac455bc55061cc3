/*
 * Calls the gateway's release-note resource, one method per REST operation. Each method sends one
 * request with the injected HttpClient and reads the body as a ResponseDTO envelope, whatever the
 * HTTP status. Callers therefore read success and errors from the envelope. Create and update send
 * the note as JSON to the base URL, using POST and PUT respectively.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using ReleaseNotesWPF.Interfaces.Repositories;
using ReleaseSystem.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ReleaseNotesWPF.Repositories
{
    public class ReleaseNoteRepository : IReleaseNoteRepository
    {
        /// <summary>
        /// Supplied by the caller and never disposed here.
        /// </summary>
        private readonly HttpClient client;
        private readonly string apiUrl;

        #region constructor

        public ReleaseNoteRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The base address comes from configuration key jalvanoGatewayUrl; a missing key
            // leaves the path starting with "/releases".
            this.apiUrl = $"{configuration["jalvanoGatewayUrl"]}/releases/v1/ReleaseNotes";
        }
        #endregion

        #region public methods
        public async Task<ResponseDTO<List<ReleaseNoteDTO>>> GetAllReleaseNotes()
        {
            var response = await client.GetAsync($"{apiUrl}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ReleaseNoteDTO>>>();
        }

        public async Task<ResponseDTO<ReleaseNoteDTO>> GetReleaseNote(int softwareId, int id)
        {
            // The /ById suffix keeps this route apart from the version lookup below, which has the
            // same softwareId-then-segment shape.
            var response = await client.GetAsync($"{apiUrl}/{softwareId}/{id}/ById");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<ReleaseNoteDTO>>();
        }
        public async Task<ResponseDTO<ReleaseNoteDTO>> GetReleaseNote(int softwareId, string version)
        {
            var response = await client.GetAsync($"{apiUrl}/{softwareId}/{version}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<ReleaseNoteDTO>>();
        }
        public async Task<ResponseDTO<ReleaseNoteDTO>> CreateReleaseNote(ReleaseNoteDTO releaseNote)
        {
            // System.Text.Json defaults are used, so property names keep their C# casing. The text
            // is encoded as UTF-8 to match the JSON content type.
            var json = JsonSerializer.Serialize(releaseNote);
            byte[] buffer = Encoding.UTF8.GetBytes(json);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var response = await client.PostAsync($"{apiUrl}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<ReleaseNoteDTO>>();
        }

        public async Task<ResponseDTO<ReleaseNoteDTO>> UpdateReleaseNote(ReleaseNoteDTO releaseNote)
        {
            var json = JsonSerializer.Serialize(releaseNote);
            byte[] buffer = Encoding.UTF8.GetBytes(json);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // PUT goes to the base URL with no key in the path; the note's id travels only inside
            // the body.
            var response = await client.PutAsync($"{apiUrl}", byteContent);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<ReleaseNoteDTO>>();
        }

        public async Task<ResponseDTO> DeleteReleaseNote(int softwareId, int id)
        {
            // Delete puts both keys in the path, like the id lookup route but without its /ById
            // suffix.
            var response = await client.DeleteAsync($"{apiUrl}/{softwareId}/{id}");
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        #endregion
    }
}
