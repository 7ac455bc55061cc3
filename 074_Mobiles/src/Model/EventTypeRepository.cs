/*
 * Wraps the MobileEvents endpoints of the remote mobile service. Each method builds a URL from the
 * base address held by MobileApi and sends one HTTP request through the shared Client. The close,
 * suspend and remove-suspension calls serialize the mobile list to UTF-8 JSON by hand and pass the
 * reply through GetResponse, which handles the status code and error bodies. The event-type query
 * reads the body directly, and the activation call reports only the status.
 */
using Mobiles.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Net.Http.Json;
using Mobiles.Presentation;

namespace Mobiles.Model
{
    public class EventTypeRepository : MobileApi, IEventTypeRepository
    {
        public EventTypeRepository(HttpClient httpClient, IConfiguration configuration) : base(httpClient, configuration)
        {
        }



        public async Task<ResponseDTO<List<MobileEventTypes>>> GetAllEventsTypes()
        {

            // Unlike the other calls, the body is deserialized straight into the result type,
            // without GetResponse's status and error handling.
            var response = await Client.GetAsync(url + "MobileEvents/GetEventTypes");
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<MobileEventTypes>>>();

        }
        public async Task<ResponseDTO<List<MobileDTO>>> CloseMobiles(List<MobileDTO> mobiles)
        {

            // The list is serialized with Newtonsoft.Json and sent as raw bytes with an explicit
            // application/json content type; the suspend and remove-suspension methods repeat the
            // same four steps.
            var myContent = JsonConvert.SerializeObject(mobiles);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            var result = await Client.PutAsync(url + "MobileEvents/Close", byteContent);
            return await GetResponse<List<MobileDTO>>(result);
        }
        public async Task<bool> ActivateQueuedEvents()
        {

            // Sends no body, so the caller learns only whether the status code was 2xx and nothing
            // from the reply content.
            HttpResponseMessage responds = await Client.PostAsync(url + "MobileEvents/ActivateQueued/Activate",null);
            return responds.IsSuccessStatusCode;
        }

        public async Task<ResponseDTO<List<MobileDTO>>> SuspendMobile(int companyId, List<MobileDTO> mobiles)
        {

            var myContent = JsonConvert.SerializeObject(mobiles);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // The company id goes in the route, e.g. companyId 12 gives
            // {url}MobileEvents/12/suspend, while the mobiles travel in the body.
            HttpResponseMessage response = await Client.PutAsync(string.Format("{0}MobileEvents/{1}/suspend", url,companyId), byteContent);
            return await GetResponse<List<MobileDTO>>(response);
        }
        public async Task<ResponseDTO<List<MobileDTO>>> RemoveSuspensionFromMobile(int companyId, List<MobileDTO> mobiles)
        {

            var myContent = JsonConvert.SerializeObject(mobiles);
            var buffer = System.Text.Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await Client.PutAsync(string.Format("{0}MobileEvents/{1}/removesuspension", url, companyId), byteContent);
            return await GetResponse<List<MobileDTO>>(response);
        }
    }
}
