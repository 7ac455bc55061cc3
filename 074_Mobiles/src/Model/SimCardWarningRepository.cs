/*
 * Provides list, create, update and delete calls against the SimCardWarnings endpoint. Create and
 * update send the warning as a UTF-8 JSON body built with System.Text.Json, and each reply is
 * parsed by MobileApi.GetResponse.
 */
using Mobiles.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Mobiles.Model
{
    public class SimCardWarningRepository : MobileApi, ISimCardWarningRepository
    {
        public SimCardWarningRepository(HttpClient httpClient, IConfiguration configuration) : base(httpClient, configuration)
        {
        }

        public async Task<ResponseDTO<System.Collections.Generic.List<SimCardWarningDTO>>> GetSimCardWarnings(int wlOperatorId)
        {
            // The operator id goes in the route, e.g. 5 gives {url}SimCardWarnings/5.
            var result = await Client.GetAsync($"{url}SimCardWarnings/{wlOperatorId}");
            return await GetResponse<System.Collections.Generic.List<SimCardWarningDTO>>(result);
        }
        public async Task<ResponseDTO<SimCardWarningDTO>> CreateSimCardWarning(SimCardWarningDTO simCardWarning)
        {
            // System.Text.Json is used here, unlike the Newtonsoft.Json serialization in the other
            // repositories, so only its own attributes and naming defaults shape the body.
            var myContent = JsonSerializer.Serialize(simCardWarning);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);

            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await Client.PostAsync(url + "SimCardWarnings", byteContent);
            return await GetResponse<SimCardWarningDTO>(response);
        }

        public async Task<ResponseDTO<SimCardWarningDTO>> UpdateSimCardWarning(SimCardWarningDTO simCardWarning)
        {
            var myContent = JsonSerializer.Serialize(simCardWarning);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);

            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // Sends the same body as create but with PUT to the same path; the route carries no
            // id, so any identity travels inside the body.
            var response = await Client.PutAsync(url + "SimCardWarnings", byteContent);
            return await GetResponse<SimCardWarningDTO>(response);


           
        }

        public async Task<ResponseDTO> DeleteSimCardWarning(int wlOperatorId, int id)
        {
            // Both wlOperatorId and the warning id are placed in the route.
            var response = await Client.DeleteAsync($"{url}SimCardWarnings/{wlOperatorId}/{id}");
            // The reply is parsed with the list-typed overload and returned as the non-generic
            // ResponseDTO it derives from, so callers see only the common fields.
            return await GetResponse<System.Collections.Generic.List<SimCardWarningDTO>>(response);
        }
    }
}
