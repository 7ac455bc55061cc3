/*
 * Calls the gateway's HubSpot endpoints for the URLs attached to an app. It lists them by app id,
 * creates or updates one URL from a JSON body, and deletes one by its own id. It follows the same
 * pattern as the app calls: apiUrl is built once from configuration, and every response is read
 * through GetResponse into a ResponseDTO.
 */
using CommonDTO;
using HubSpot.Extensions;
using HubSpot.Interfaces.Repositories;
using HubSpotIntegration.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace HubSpot.Repositories
{
    public class AppUrlRepository : IAppUrlRepository
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public AppUrlRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // If the configuration key is missing, the null base concatenates as empty and only
            // "/HubSpot" remains.
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/HubSpot";
        }

        public async Task<ResponseDTO<List<AppUrlDTO>>> GetAppUrls(int appId)
        {
            // The path segment is an app id here, not an operator id as in the app calls. One app
            // can return several URL rows.
            var response = await client.GetAsync(string.Format("{0}/v1/AppUrls/{1}", apiUrl, appId));
            return await response.Content.GetResponse<List<AppUrlDTO>>();
        }

        public async Task<ResponseDTO<AppUrlDTO>> CreateAppUrl(AppUrlDTO appUrl)
        {
            var myContent = JsonSerializer.Serialize(appUrl);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            // The content type is set by hand because ByteArrayContent has none. The body is the
            // serialized AppUrlDTO.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await client.PostAsync(apiUrl + "/v1/AppUrls", byteContent);

            return await response.Content.GetResponse<AppUrlDTO>();
        }

        public async Task<ResponseDTO<AppUrlDTO>> UpdateAppUrl(AppUrlDTO appUrl)
        {
            var myContent = JsonSerializer.Serialize(appUrl);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Update uses PUT on the bare collection path, so the URL row is identified only by
            // the body.
            var response = await client.PutAsync(apiUrl + "/v1/AppUrls", byteContent);

            return await response.Content.GetResponse<AppUrlDTO>();
        }

        public async Task<ResponseDTO> DeleteAppUrl(int urlId)
        {
            // Delete takes the URL row's own id, not the app id used by GetAppUrls.
            var response = await client.DeleteAsync(string.Format("{0}/v1/AppUrls/{1}", apiUrl, urlId));
            return await response.Content.GetResponse();
        }
    }
}
