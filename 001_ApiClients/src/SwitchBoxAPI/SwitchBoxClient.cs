/*
 * Reads and changes switch box settings through two routes under CommunicatorUrl: the data service
 * loads, saves and removes switch boxes, and the AsteriskService route reads and sets an
 * extension's active leg. Requests use Newtonsoft.Json with separate serializer and deserializer
 * settings, and replies are unwrapped from a ResponseDTO to its Data. Reads report a failing
 * status as null, or as an empty list in GetSwitchBoxes; Save and Remove report success as a bool.
 */
using Communicator.Services.DTO;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Authentication;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace ApiClients.SwitchBoxAPI
{
    public class SwitchBoxClient : ISwitchBoxClient
    {
        private readonly HttpClient client;
        private readonly string DATA_API_BASE_URL;
        private readonly string ASTERISK_API_BASE_URL;
        /// <summary>
        /// Writes dates in the Microsoft JSON date form rather than ISO 8601, so DateTime fields in
        /// a saved or removed SwitchBox reach the service in that form.
        /// </summary>
        private readonly JsonSerializerSettings _jsonSerializerSettings;
        /// <summary>
        /// Ignores JSON nulls, so those properties keep their constructed values, and Populate
        /// fills missing members from any DefaultValue attributes.
        /// </summary>
        private readonly JsonSerializerSettings _jsonDeserializerSettings;
        private const string MediaTypeJson = "application/json";
        private readonly ITokenManager _tokenManager;

        public SwitchBoxClient(HttpClient client, ITokenManager tokenManager, IConfiguration configuration)
        {
            _tokenManager = tokenManager;
            this.client = client;
            _jsonSerializerSettings = new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.MicrosoftDateFormat
            };
            _jsonDeserializerSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Populate
            };
            // Both base URLs end in a slash, so the routes appended below start without one; a
            // missing CommunicatorUrl key leaves only the relative path.
            DATA_API_BASE_URL = configuration["CommunicatorUrl"] + "/api/CommunicatorDataService/";
            ASTERISK_API_BASE_URL = configuration["CommunicatorUrl"] + "/api/AsteriskService/";
        }

        public async Task<SwitchBox> GetSwitchBox(int companyId, decimal extension)
        {
            // Company and extension travel in the query string of a POST with no body; extension
            // is a decimal formatted by string.Format.
            var url = DATA_API_BASE_URL + "v2/" + string.Format("SwitchBox/?company={0}&Extension={1}", companyId, extension);
            HttpResponseMessage response = await client.PostAsync(url, null);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            string content = await response.Content.ReadAsStringAsync();
            var contentObj = (ResponseDTO<SwitchBox>)JsonConvert.DeserializeObject(content, typeof(ResponseDTO<SwitchBox>), _jsonDeserializerSettings);
            return contentObj.Data;
        }

        public async Task<List<SwitchBox>> GetSwitchBoxes(int companyId)
        {
            var url = DATA_API_BASE_URL + "v2/" + string.Format("SwitchBoxes/?company={0}", companyId);
            HttpResponseMessage response = await client.PostAsync(url, null);
            if (!response.IsSuccessStatusCode)
            {
                // A failing status gives an empty list, but a successful reply whose Data is null
                // still returns null.
                return new List<SwitchBox>();
            }

            string content = await response.Content.ReadAsStringAsync();
            var contentObj = (ResponseDTO<List<SwitchBox>>)JsonConvert.DeserializeObject(content, typeof(ResponseDTO<List<SwitchBox>>), _jsonDeserializerSettings);
            return contentObj.Data;
        }

        public async Task<string> GetSwitchBoxActiveLeg(int company, string extension)
        {
            // The extension is appended to the path after "Extension=" without escaping, while the
            // company goes in a JSON body of the form {"Company":...}.
            var url = ASTERISK_API_BASE_URL + "v2/SwitchBox/Extension=" + extension;
            var body = JsonConvert.SerializeObject(new { Company = company }, _jsonSerializerSettings);
            var requestContent = new StringContent(body, Encoding.UTF8, MediaTypeJson);
            HttpResponseMessage response = await client.PostAsync(url, requestContent);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            string content = await response.Content.ReadAsStringAsync();
            var contentObj = (ResponseDTO<string>)JsonConvert.DeserializeObject(content, typeof(ResponseDTO<string>), _jsonDeserializerSettings);
            return contentObj.Data;
        }

        public async Task<bool> Save(SwitchBox switchBox)
        {
            var url = DATA_API_BASE_URL + "v1/SwitchBox";
            string json = JsonConvert.SerializeObject(switchBox, _jsonSerializerSettings);
            var requestContent = new StringContent(json, Encoding.UTF8, MediaTypeJson);
            HttpResponseMessage response = await client.PostAsync(url, requestContent);
            // Only the status is reported; the response body is ignored, so any 2xx reply counts
            // as saved.
            return response.IsSuccessStatusCode;
        }

        public async Task<bool> Remove(SwitchBox switchBox)
        {
            // An HttpRequestMessage is built because the switch box travels as a JSON body on a
            // DELETE, which the DeleteAsync shortcut has no parameter for.
            var request = new HttpRequestMessage()
            {
                Method = HttpMethod.Delete,
                RequestUri = new Uri(DATA_API_BASE_URL + "v1/SwitchBox"),
                Content = new StringContent(JsonConvert.SerializeObject(switchBox, _jsonSerializerSettings), Encoding.UTF8, MediaTypeJson)
            };

            HttpResponseMessage response = await client.SendAsync(request);
            return response.IsSuccessStatusCode;
        }

        public async Task<string> SetSwitchBoxLeg(int company, string extension, string state)
        {
            // There is no '?' in this URL, so "Extension=...&State=..." is part of the path; for
            // extension 201 and state on, the route ends "SwitchBox/Extension=201&State=on".
            var url = ASTERISK_API_BASE_URL + "v2/SwitchBox/Extension=" + extension + "&State=" + state;
            var body = JsonConvert.SerializeObject(new { Company = company }, _jsonSerializerSettings);
            var requestContent = new StringContent(body, Encoding.UTF8, MediaTypeJson);
            HttpResponseMessage response = await client.PostAsync(url, requestContent);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            string content = await response.Content.ReadAsStringAsync();
            var contentObj = (ResponseDTO<string>)JsonConvert.DeserializeObject(content, typeof(ResponseDTO<string>), _jsonDeserializerSettings);
            // Returns the Data string of the reply, or null on a failing status, as
            // GetSwitchBoxActiveLeg does.
            return contentObj.Data;
        }
    }
}
