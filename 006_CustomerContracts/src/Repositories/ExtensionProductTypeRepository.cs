/*
 * Manages extension product types for a whitelabel operator through the ExtensionProductTypes
 * routes, using the Client, url and GetResponse supplied by the CustomerContractApi base. Create
 * and update take a contracts DTO, serialize it with Newtonsoft.Json as UTF-8 application/json,
 * and get back the model ExtensionProductType through GetResponse.
 */
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using CommonDTO;
using CustomerContracts.Model;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Text;

namespace CustomerContracts.Repositories
{
    public class ExtensionProductTypeRepository : CustomerContractApi, IExtensionProductTypeRepository
    {
        /// <summary>
        /// The base constructor receives the client and configuration; this class adds no state of
        /// its own.
        /// </summary>
        public ExtensionProductTypeRepository(HttpClient client, IConfiguration configuration) : base(client, configuration)
        {
        }

        public async Task<ResponseDTO<List<ExtensionProductType>>> GetExtensionProductTypes(int wlOperatorId)
        {
            var response = await Client.GetAsync($"{url}ExtensionProductTypes/{wlOperatorId}");
            return await GetResponse<List<ExtensionProductType>>(response);
        }

        public async Task<ResponseDTO<ExtensionProductType>> CreateExtensionProductType(Contracts.DTOs.ExtensionProductTypeDTO extensionProductType)
        {
            // Newtonsoft.Json does the serializing here, so its attributes and settings decide the
            // property names sent.
            var myContent = JsonConvert.SerializeObject(extensionProductType);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            var response = await Client.PostAsync($"{url}ExtensionProductTypes", byteContent);
            return await GetResponse<ExtensionProductType>(response);
        }

        public async Task<ResponseDTO<ExtensionProductType>> UpdateExtensionProductType(Contracts.DTOs.ExtensionProductTypeDTO extensionProductType)
        {
            var myContent = JsonConvert.SerializeObject(extensionProductType);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            // Update PUTs to the same route as create, with no id in the URL.
            var response = await Client.PutAsync($"{url}ExtensionProductTypes", byteContent);
            return await GetResponse<ExtensionProductType>(response);
        }

        public async Task<ResponseDTO> RemoveExtensionProductType(int wlOperatorId, int id)
        {
            // The route carries both the operator and the record id, for example
            // ExtensionProductTypes/3/17.
            var response = await Client.DeleteAsync($"{url}ExtensionProductTypes/{wlOperatorId}/{id}");
            return await GetResponse<List<ExtensionProductType>>(response);
        }
    }
}
