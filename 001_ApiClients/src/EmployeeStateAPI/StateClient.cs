/*
 * Fetches the list of states from the gateway at the "ipofficeGatewayUrl" setting and returns what
 * HelperMethods.ProcessResponseDTO makes of the response.
 */
using CommonDTO;
using EmployeeStateSystem.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.EmployeeStateAPI
{
    public class StateClient : IStateClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        public StateClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ipofficeGatewayUrl"];
        }

        #region Get

        public async Task<ResponseDTO<List<StateSimpleDTO>>> GetStatesSimple(bool showHidden = false)
        {
            // string.Format writes the bool as True or False, so the default call sends
            // showHidden=False. showSimple is always sent as true.
            var url = string.Format("{0}/States/v1/States?showSimple=true&showHidden={1}", baseUrl, showHidden);
            var result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponseDTO<List<StateSimpleDTO>>(result);
        }

        #endregion
    }
}
