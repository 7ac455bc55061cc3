/*
 * Reads a company's SIP extensions and a simple phone-type list from the same gateway service used
 * for extension states. Both calls share one HttpClient and one configured base address and differ
 * only in path and query string. Turning each response into a list is left to
 * HelperMethods.ProcessResponse.
 */
using Microsoft.Extensions.Configuration;
using SIPExtensionSystem.Contracts;
using SIPExtensionSystem.Contracts.DTOs;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.SIPExtensionSystemAPI
{
    public class SIPExtensionSystemClient : ISIPExtensionSystemClient
    {
        readonly HttpClient client;
        readonly string baseUrl;
        readonly string servicePath;
        readonly string servicePathPhoneType;

        public SIPExtensionSystemClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"];
            servicePath = "SIPExtension/v1/SIPExtensions";
            servicePathPhoneType = "SIPExtension/v1/PhoneTypes";
        }
        public async Task<System.Collections.Generic.List<SIPExtensionDTO>> GetSIPExtensions(int companyId, bool showClosed)
        {
            // showSimple is always false here. A bool interpolates as "True" or "False", so
            // company 12 with closed rows hidden gives
            // .../SIPExtensions/12?showSimple=false&showClosed=False.
            string url = $"{baseUrl}/{servicePath}/{companyId}?showSimple=false&showClosed={showClosed}";
            HttpResponseMessage result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponse<System.Collections.Generic.List<SIPExtensionDTO>>(result);
        }

        public async Task<System.Collections.Generic.List<PhoneTypeSimpleDTO>> GetPhoneTypesSimple()
        {
            // No id is sent, so the whole phone-type list is requested in its simple form.
            string url = $"{baseUrl}/{servicePathPhoneType}?showSimple=true";
            HttpResponseMessage result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponse<System.Collections.Generic.List<PhoneTypeSimpleDTO>>(result);
        }
    }
}
