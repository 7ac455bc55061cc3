/*
 * Starts an LDAP sync for one customer, identified by a token, and returns the boolean reported by
 * the sync service.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.LDAPSyncAPI
{
    public class LdapAPIClient : ILdapAPIClient
    {
        private readonly HttpClient httpClient;
        private readonly string ldapsyncUrl;

        public LdapAPIClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            this.ldapsyncUrl = configuration["ldapsyncApiUrl"];
        }

        async Task<bool> ILdapAPIClient.SyncLDAPforCompany(string token)
        {
            // The path is appended with no separator, so the configured ldapsyncApiUrl must end in
            // a slash.
            string URI = this.ldapsyncUrl + "LdapSync/SyncCustomer?token="+token;
            var request = new HttpRequestMessage(HttpMethod.Get, URI);
            var response = await httpClient.SendAsync(request);
            // Status handling and decoding are left to HelperMethods.ProcessResponse.
            return await HelperMethods.ProcessResponse<bool>(response);
        }
    }
}
