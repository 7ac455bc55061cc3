/*
 * Fetches a websocket auth token by POSTing an empty request to the WebsocketAuth endpoint under
 * CommunicatorUrl. It returns null when the status is not a success or the body is empty.
 */
using Communicator.Light.Client.Interfaces.Clients;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Threading.Tasks;

namespace Communicator.Light.Client.Clients
{
    public class AuthenticationClient : IAuthenticationClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public AuthenticationClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["CommunicatorUrl"];
        }

        public async Task<string> Authenticate()
        {
            var request = new HttpRequestMessage(HttpMethod.Post, baseUrl + "/api/WebsocketAuth/v1/Authenticate");

            var response = await client.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            var token = await response.Content.ReadAsStringAsync();

            if (string.IsNullOrEmpty(token))
            {
                return null;
            }

            // Strips every double quote and any surrounding whitespace, so a JSON string reply
            // "abc" followed by a newline yields abc.
            return token.Replace("\"", "").Trim();
        }
    }
}
