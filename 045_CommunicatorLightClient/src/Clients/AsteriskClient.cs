/*
 * Wraps the Asterisk service REST API, at CommunicatorUrl plus api/AsteriskService/v2, as typed
 * async calls for extensions, queues, calls and event state. Every method follows the same path.
 * It builds a request object from its arguments and puts identifiers such as the extension or
 * queue into the URL. It then turns the object into the HTTP body with the base class's GetContent
 * and sends it through the injected HttpClient. Finally it converts the reply into a RestResponse
 * with the GetResponse extension. The only state is the client and the two URL parts, all set at
 * construction.
 */
using AsteriskService.Services.DTO.Events;
using Communicator.Light.Client.Bases.Rest;
using Communicator.Light.Client.Helpers;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Requests;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Communicator.Light.Client.Clients
{
    public class AsteriskClient : BaseClient, IAsteriskClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string asteriskApi = "api/AsteriskService/v2";

        public AsteriskClient(HttpClient client, IConfiguration configuration)            
        {
            this.client = client;
            // Read once here. A missing CommunicatorUrl key gives null, which interpolates as
            // empty, so every URL would then start with "/api/AsteriskService/v2".
            baseUrl = configuration["CommunicatorUrl"];
        }

        /// <summary>
        /// Turns do-not-disturb on with a PUT to the extension's DND resource; RemoveDND sends a
        /// DELETE to the same URL with the same company-only body.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> SetDND(int company, string extension)

        {
            var body = new DNDRequest
            {
                Company = company
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Extensions/{extension}/DND";

            // A request message is built by hand so that the method and the body can be set
            // together; the same pattern is used for every PUT and DELETE below.
            var request = new HttpRequestMessage(HttpMethod.Put, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);
            return await response.GetResponse<bool>();
        }
        /// <summary>
        /// Both descriptions default to null and are copied into the body as given.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> MakeCall(int company, string from, string to, string fromDescription = null,
            string toDescription = null)
        {
            var body = new CallReqeust
            {
                Company = company,
                From = from,
                To = to,
                FromDescription = fromDescription,
                ToDescription = toDescription
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Calls";
            var content = GetContent(body);

            // PostAsync is enough here because the body is the only extra part of the request.
            var response = await client.PostAsync(apiUrl, content);
            return await response.GetResponse<bool>();
        }

        /// <summary>
        /// Adds the member under the queue named in the path; priority is a plain int here, while
        /// the linear queue call accepts null.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> AddMemberToQueue(int company, string queue, string extension, int priority)
        {
            var body = new AddMemeberRequest
            {
                Company = company,
                Extension = extension,
                Priority = priority
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Queues/{queue}/Members";
            var content = GetContent(body);

            var response = await client.PostAsync(apiUrl, content);

            return await response.GetResponse<bool>();
        }

        /// <summary>
        /// Identifies the member by iface rather than by extension, so the caller has to pass the
        /// iface value of the member to remove.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> RemoveMemberFromQueue(int company, string queue, string iface)
        {
            var body = new RemoveMemberRequest
            {
                Company = company,
                Iface = iface
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Queues/{queue}/Members";

            // HttpClient.DeleteAsync cannot carry a body, so the DELETE is built as a message to
            // attach the company and iface.
            var request = new HttpRequestMessage(HttpMethod.Delete, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);

            return await response.GetResponse<bool>();
        }

        public async Task<Responses.RestResponse<bool>> RemoveDND(int company, string extension)
        {
            var body = new DNDRequest
            {
                Company = company
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Extensions/{extension}/DND";

            var request = new HttpRequestMessage(HttpMethod.Delete, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);

            return await response.GetResponse<bool>();
        }

        /// <summary>
        /// The forwarded extension goes in the path and the target goes in the body as
        /// callForwardExtension.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> SetCallForward(int company, string extension, string cfwdExtension)
        {
            var body = new SetCallForwardRequest
            {
                Company = company,
                CallForwardExtension = cfwdExtension
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Extensions/{extension}/CallForward";

            var request = new HttpRequestMessage(HttpMethod.Put, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);
            return await response.GetResponse<bool>();
        }

        /// <summary>
        /// Sends a DELETE to the same CallForward URL that SetCallForward uses, with a company-only
        /// body.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> RemoveCallForward(int company, string extension)
        {
            var body = new RemoveCallForwardRequest
            {
                Company = company
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Extensions/{extension}/CallForward";

            var request = new HttpRequestMessage(HttpMethod.Delete, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);
            return await response.GetResponse<bool>();
        }

        /// <summary>
        /// Posts to LogCallForwardPBX rather than to an Extensions resource; all six arguments
        /// travel in the body and none in the URL.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> LogCallForwardPBX(int company, int employeeID, string extension,
          string callForwardExtension, int scheduleID, bool isRemoved)
        {
            var body = new LogCallForwardPBXRequest
            {
                Company = company,
                EmployeeId = employeeID,
                Extension = extension,
                CallForwardExtension = callForwardExtension,
                ScheduleID = scheduleID,
                IsRemoved = isRemoved
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/LogCallForwardPBX";

            var request = new HttpRequestMessage(HttpMethod.Post, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);
            return await response.GetResponse<bool>();
        }

        /// <summary>
        /// Sends a PUT to the extension's Dual resource, with the second extension in the body.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> SetDualCall(int company, string extension, string dualExtension)
        {
            var body = new SetDualCallRequest
            {
                Company = company,
                DualExtension = dualExtension
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Extensions/{extension}/Dual";

            var request = new HttpRequestMessage(HttpMethod.Put, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);
            return await response.GetResponse<bool>();
        }

        public async Task<Responses.RestResponse<bool>> RemoveDualCall(int company, string extension)
        {
            // Reuses SetDualCallRequest with only Company set, so DualExtension stays null in the
            // object handed to GetContent.
            var body = new SetDualCallRequest
            {
                Company = company
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Extensions/{extension}/Dual";

            var request = new HttpRequestMessage(HttpMethod.Delete, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);
            return await response.GetResponse<bool>();
        }

        /// <summary>
        /// No body is sent; the extension in the path names the target, and the reply payload is
        /// read as a string.
        /// </summary>
        public async Task<Responses.RestResponse<string>> ReloadExtension(int company, string extension)
        {
            var apiUrl = $"{baseUrl}/{asteriskApi}/Extensions/{extension}/Reload";

            var request = new HttpRequestMessage(HttpMethod.Post, apiUrl);

            var response = await client.SendAsync(request);
            return await response.GetResponse<string>();
        }

        /// <summary>
        /// Position is required and priority may be null; the queue name goes in the LinearQueues
        /// path.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> AddMemberToLinearQueue(int company, string queue, string extension, int position, int? priority)
        {
            var body = new AddMemberToLinearQueueRequest
            {
                Company = company,
                Extension = extension,
                Position = position,
                Priority = priority
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/LinearQueues/{queue}/Members";
            var content = GetContent(body);

            var response = await client.PostAsync(apiUrl, content);

            return await response.GetResponse<bool>();
        }

        public async Task<Responses.RestResponse<string>> ToggleSwitchLeg(int company, string extension, string leg)
        {
            var body = new ToggleSwitchLegRequest
            {
                Company = company,
            };

            // Extension and leg are written straight into the path segment after Switch/. For
            // example, extension 201 and leg A give .../Switch/Extension=201&Leg=A.
            var apiUrl = $"{baseUrl}/{asteriskApi}/Switch/Extension={extension}&Leg={leg}";
            var content = GetContent(body);

            var response = await client.PostAsync(apiUrl, content);

            return await response.GetResponse<string>();
        }

        /// <summary>
        /// Returns elements typed as AsteriskEvent. The AsteriskEventConverter inside GetResponse
        /// picks each element's concrete class from its Type field, and an element with an unknown
        /// Type comes back as a null entry.
        /// </summary>
        public async Task<Responses.RestResponse<List<AsteriskEvent>>> GetCurrentStates(int companyId, List<string> eventTypes)
        {
            var body = new CurrentStateRequest
            {
                Company = companyId,
                EventTypes = eventTypes
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/CurrentStates";
            var content = GetContent(body);

            var response = await client.PostAsync(apiUrl, content);

            return await response.GetResponse<List<AsteriskEvent>>();
        }

        public async Task<Responses.RestResponse<string>> ToggleSwitchBoxLeg(int company, string extension, string state)
        {
            var body = new ToggleSwitchLegRequest
            {
                Company = company,
            };

            // Same shape as ToggleSwitchLeg but against SwitchBox, with state in place of leg,
            // e.g. .../SwitchBox/Extension=201&State=on.
            var apiUrl = $"{baseUrl}/{asteriskApi}/SwitchBox/Extension={extension}&State={state}";
            var content = GetContent(body);

            var response = await client.PostAsync(apiUrl, content);

            return await response.GetResponse<string>();
        }

        public void Dispose()
        {
            //No need to dispose httpclient 
        }

        /// <summary>
        /// Pause is set with a PUT and cleared by RemovePause with a DELETE on the same Pause URL;
        /// both reuse the company-only DNDRequest body.
        /// </summary>
        public async Task<Responses.RestResponse<bool>> SetPause(int company, string extension)
        {
            var body = new DNDRequest
            {
                Company = company
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Extensions/{extension}/Pause";

            var request = new HttpRequestMessage(HttpMethod.Put, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);
            return await response.GetResponse<bool>();
        }
        public async Task<Responses.RestResponse<bool>> RemovePause(int company, string extension)
        {
            var body = new DNDRequest
            {
                Company = company
            };

            var apiUrl = $"{baseUrl}/{asteriskApi}/Extensions/{extension}/Pause";

            var request = new HttpRequestMessage(HttpMethod.Delete, apiUrl);
            request.Content = GetContent(body);

            var response = await client.SendAsync(request);
            return await response.GetResponse<bool>();
        }
    }
}
