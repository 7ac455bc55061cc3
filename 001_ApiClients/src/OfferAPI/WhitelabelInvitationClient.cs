/*
 * Fetches an invitation string for a white-label operator from the offers service with one GET. It
 * maps a 401 or 403 to an error ResponseDTO and otherwise deserializes the body.
 */
using ApiClients.OfferAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.OfferAPI
{
    public class WhitelabelInvitationClient : IWhitelabelInvitationClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public WhitelabelInvitationClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Nothing checks for a missing "jalvanoGatewayUrl". In that case the base becomes
            // "/offers" and the request is relative to the HttpClient's BaseAddress.
            this.baseUrl = configuration["jalvanoGatewayUrl"] + "/offers";
        }
        public async Task<ResponseDTO<string>> GenerateInvitation(int wlOperatorId)
        {
            // The call is a GET even though the method is named GenerateInvitation. The string
            // comes back as the ResponseDTO's Data.
            var response = await client.GetAsync($"{baseUrl}/v1/Invitations/{wlOperatorId}");
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<string>(new ErrorDTO((int)response.StatusCode, "No access to get invitation link endpoint"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<string>>();
        }
    }
}
