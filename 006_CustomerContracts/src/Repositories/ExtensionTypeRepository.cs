/*
 * Reads the extension types of one whitelabel operator from the ExtensionTypes route, relying on
 * the CustomerContractApi base for Client, url and GetResponse.
 */
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using CommonDTO;
using CustomerContracts.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CustomerContracts.Repositories
{
    public class ExtensionTypeRepository : CustomerContractApi, IExtensionTypeRepository
    {
        public ExtensionTypeRepository(HttpClient client, IConfiguration configuration) : base(client, configuration)
        {
        }

        public async Task<ResponseDTO<List<ExtensionType>>> GetExtensionTypes(int wlOperatorId)
        {
            // The operator id is the only route parameter, for example ExtensionTypes/4.
            var response = await Client.GetAsync($"{url}ExtensionTypes/{wlOperatorId}");
            var result = await GetResponse<List<ExtensionType>>(response);
            return result;
        }
    }
}
