/*
 * Performs CRUD operations for communication-area templates over HTTP. Each method builds a path
 * from the inherited url and sends it through the inherited Client. The response is then handed to
 * the inherited GetResponse, which produces the returned ResponseDTO. The class holds no state of
 * its own, so the base class decides which service and client are used.
 */
using CommonDTO;

using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;

using Microsoft.Extensions.Configuration;

using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace CustomerContracts.Repositories
{

    public class TemplateRepository : CustomerContractApi, ITemplateRepository
    {
        /// <summary>
        /// Both arguments go straight to the base class, which keeps them.
        /// </summary>
        public TemplateRepository(HttpClient httpClient, IConfiguration configuration) : base(httpClient, configuration) { }

        public async Task<ResponseDTO<List<CommunicationAreaTemplateDTO>>> GetTemplates(int wlOperatorId)
        {
            // For example, wlOperatorId 3 requests url + "Templates/3" and returns every template
            // for that operator.
            var response = await Client.GetAsync(string.Format("{0}Templates/{1}", url, wlOperatorId));
            return await GetResponse<List<CommunicationAreaTemplateDTO>>(response);
        }

        public async Task<ResponseDTO<CommunicationAreaTemplateDTO>> GetTemplate(int wlOperatorId, int id)
        {
            var response = await Client.GetAsync(string.Format("{0}Templates/{1}/{2}", url, wlOperatorId, id));
            return await GetResponse<CommunicationAreaTemplateDTO>(response);
        }

        public async Task<ResponseDTO<CommunicationAreaTemplateDTO>> CreateTemplate(CommunicationAreaTemplateDTO template)
        {
            // JsonSerializer with default options writes PascalCase property names.
            string myContent = JsonSerializer.Serialize(template);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var response = await Client.PostAsync(url + "Templates", byteContent);
            return await GetResponse<CommunicationAreaTemplateDTO>(response);
        }

        public async Task<ResponseDTO<CommunicationAreaTemplateDTO>> UpdateTemplate(CommunicationAreaTemplateDTO template)
        {
            string myContent = JsonSerializer.Serialize(template);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // The PUT path carries no id, so the template to update is identified only by the
            // serialized body.
            var response = await Client.PutAsync(url + "Templates", byteContent);
            return await GetResponse<CommunicationAreaTemplateDTO>(response);
        }

        public async Task<ResponseDTO> DeleteTemplate(int wlOperatorId, int id)
        {
            var response = await Client.DeleteAsync(string.Format("{0}Templates/{1}/{2}", url, wlOperatorId, id));
            // The non-generic GetResponse is used here because a delete returns no payload.
            return await GetResponse(response);
        }
    }
}
