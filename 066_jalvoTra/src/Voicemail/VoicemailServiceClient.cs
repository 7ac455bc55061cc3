/*
 * Calls a voicemail REST service over a shared HttpClient, one method per operation, each
 * appending an endpoint with query parameters to the base url. Commands return an OperationResult
 * built from the HTTP status. List queries go through GetList, which reads the body and parses it
 * as a JSON array into Result. No method catches exceptions, so network failures and invalid JSON
 * reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BackendService.WCF.Client.Impl;
using System.IO;
using System.Net;
using System.Net.Http.Headers;

namespace jalvoTra.Voicemail
{
    public class VoicemailServiceClient
    {
        /// <summary>
        /// Endpoints are appended with no separator, so any override address needs the trailing
        /// slash this default has.
        /// </summary>
        private readonly string url = "https://api.voicemail.example/api/Voicemail/v1/";
        private readonly HttpClient httpClient;

        public VoicemailServiceClient(HttpClient httpClient, string voicemailUrl = null)
        {
            this.httpClient = httpClient;
            // The "VoicemailUrl" setting, where the settings give one, replaces the default address.
            if (!string.IsNullOrEmpty(voicemailUrl)) url = voicemailUrl;
        }

        public async Task<OperationResult> UpdateSettings(int company, string mailbox, MailboxOptionsDTO mailboxOptions)
        {
            // The options go as a UTF-8 JSON body, while company and mailbox travel in the query
            // string.
            string mailboxOptionsJson = JsonConvert.SerializeObject(mailboxOptions);
            StringContent content = new StringContent(mailboxOptionsJson, Encoding.UTF8, "application/json");
            string endpoint = $"UpdateSettings?company={company}&mailbox={mailbox}";
            var response = await httpClient.PostAsync(url + endpoint, content);
            return GetOperationResult(response);
        }

        public async Task<OperationResult<List<MailboxDTO>>> GetMailboxes(int company)
        {
            string endpoint = $"GetMailboxes?company={company}";
            return await GetList<MailboxDTO>(endpoint);
        }

        public async Task<OperationResult> DeleteGreeting(int company, string mailbox, GreetingType greeting)
        {
            // The enum is written by its name, e.g. greetingtype=Busy.
            string endpoint = $"DeleteGreeting?company={company}&mailbox={mailbox}&greetingtype={greeting}";
            var response = await httpClient.DeleteAsync(url + endpoint);
            return GetOperationResult(response);
        }

        public async Task<OperationResult> UnblockMailbox(int company, string mailbox)
        {
            // Posts with no body, since the query string carries the whole command.
            HttpContent content = null;
            string endpoint = $"UnblockMailbox?company={company}&mailbox={mailbox}";
            var response = await httpClient.PostAsync(url + endpoint, content);
            return GetOperationResult(response);
        }

        public async Task<OperationResult> ResetPin(int company, string mailbox, string resetMethod)
        {
            HttpContent content = null;
            // resetMethod is sent as the action parameter.
            string endpoint = $"ResetPin?company={company}&mailbox={mailbox}&action={resetMethod}";
            var response = await httpClient.PostAsync(url + endpoint, content);
            return GetOperationResult(response);
        }

        public async Task<OperationResult<List<SecurityLogDTO>>> GetSecurityLogs(int company, string mailbox)
        {
            string endpoint = $"GetSecurityLogs?company={company}&mailbox={mailbox}";
            return await GetList<SecurityLogDTO>(endpoint);
        }

        /// <summary>
        /// The body is read before the status check. On any status other than 200, the result
        /// carries the status and Result is not set.
        /// </summary>
        private async Task<OperationResult<List<T>>> GetList<T>(string endpoint)
        {
            using (var response = await httpClient.GetAsync(url + endpoint))
            {
                using (var responseStream = new StreamReader(await response.Content.ReadAsStreamAsync()))
                {
                    var responseString = responseStream.ReadToEnd();

                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        return GetOperationResult<List<T>>(response);
                    }

                    var operationResult = GetOperationResult<List<T>>(response);
                    operationResult.Result = ParseJson<T>(responseString);
                    return operationResult;
                }
            }
        }

        /// <summary>
        /// A blank body gives an empty list, and anything that is not a JSON array makes
        /// JArray.Parse throw.
        /// </summary>
        private List<T> ParseJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return new List<T>();
            }

            return JArray.Parse(json).ToObject<List<T>>();
        }

        /// <summary>
        /// Success is true only for exactly 200, so 201 or 204 also report false. Code is the
        /// numeric status as text, e.g. "404".
        /// </summary>
        private OperationResult GetOperationResult(HttpResponseMessage response)
        {
            return new OperationResult
            {
                Success = response.StatusCode == HttpStatusCode.OK,
                Code = ((int)response.StatusCode).ToString(),
                Message = response.ReasonPhrase
            };
        }

        /// <summary>
        /// Gives the same mapping for typed results and leaves Result for the caller to fill.
        /// </summary>
        private OperationResult<T> GetOperationResult<T>(HttpResponseMessage response)
        {
            return new OperationResult<T>
            {
                Success = response.StatusCode == HttpStatusCode.OK,
                Code = ((int)response.StatusCode).ToString(),
                Message = response.ReasonPhrase
            };
        }
    }
}
