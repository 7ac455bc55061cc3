/*
 * Calls the gateway's HubSpot app endpoints over HTTP to read, create, update and delete the app
 * of one operator. Each method builds a URL under apiUrl and sends the request on the injected
 * HttpClient. It then passes the response content to the GetResponse extension, which turns it
 * into a ResponseDTO. Create and update send the app as a UTF-8 JSON body. Get and delete carry
 * the operator id in the path.
 */
using CommonDTO;
using HubSpot.Extensions;
using HubSpot.Interfaces.Repositories;
using HubSpotIntegration.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace HubSpot.Repositories
{
    public class AppRepository : IAppRepository
    {
        private readonly HttpClient client;
        /// <summary>
        /// The constructor builds this once from the configured gateway base plus "/HubSpot". If
        /// the key is missing, the null value concatenates as empty, which leaves the relative path
        /// "/HubSpot".
        /// </summary>
        private readonly string apiUrl;

        public AppRepository(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["ipofficeGatewayUrl"] + "/HubSpot";
        }

        public async Task<ResponseDTO<AppDTO>> GetApp(int wlOperatorId)
        {
            // For operator 7 this gives {base}/HubSpot/v1/Apps/7.
            var response = await client.GetAsync(string.Format("{0}/v1/Apps/{1}", apiUrl, wlOperatorId));
            return await response.Content.GetResponse<AppDTO>();
        }

        public async Task<ResponseDTO<AppDTO>> CreateApp(AppDTO app)
        {
            var myContent = JsonSerializer.Serialize(app);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            // ByteArrayContent carries no content type of its own, so it is set here to mark the
            // body as JSON.
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await client.PostAsync(apiUrl + "/v1/Apps", byteContent);

            return await response.Content.GetResponse<AppDTO>();
        }

        public async Task<ResponseDTO<AppDTO>> UpdateApp(AppDTO app)
        {
            var myContent = JsonSerializer.Serialize(app);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // PUT goes to the same collection path as create, with no id in the URL. The app can
            // only be identified by what the serialized body holds.
            var response = await client.PutAsync(apiUrl + "/v1/Apps", byteContent);

            return await response.Content.GetResponse<AppDTO>();
        }

        public async Task<ResponseDTO> DeleteApp(int wlOperatorId)
        {
            var response = await client.DeleteAsync(string.Format("{0}/v1/Apps/{1}", apiUrl, wlOperatorId));
            return await response.Content.GetResponse();
        }
    }
}
