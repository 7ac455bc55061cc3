/*
 * Wraps calls to an ERP HTTP service whose base address comes from the "ErpURL" configuration key.
 * Each method appends a fixed path and an optional query to that base, sends one request through
 * the injected HttpClient and turns the JSON reply into contract DTOs. The read methods throw
 * ApiException on any non-success status; some include the status code and reason, others only a
 * message. The two email-forward write methods instead return the raw response, so their callers
 * must check the status themselves. Methods declared with the interface prefix can only be called
 * through an IErpServiceApiClient reference.
 */
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using ErpService.Contracts;
using RoleSystem;
using ErpService.Contracts.Enums;

namespace jalvoTra.ApiClients
{
    public class ErpServiceApiClient : IErpServiceApiClient
    {
        private readonly HttpClient httpClient;
        private readonly string erpServiceURL;


        public ErpServiceApiClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // The base is read once and prefixed to every path as-is, so a trailing slash in the
            // setting would give a doubled slash in every request URI.
            this.erpServiceURL = configuration["ErpURL"];
        }

        /// <summary>
        /// This method deserializes with ReadAsAsync, while the others use ReadFromJsonAsync. A
        /// failure keeps the numeric status in the exception's StatusCode so callers can branch on
        /// it.
        /// </summary>
        async Task<MenusAndProgramsDTO> IErpServiceApiClient.GetMenus()
        {
            string requestURI = this.erpServiceURL + "/api/menu";
            HttpResponseMessage response = await httpClient.GetAsync(requestURI);

            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadAsAsync<MenusAndProgramsDTO>();

                return responseContent;
            }
            throw new ApiException("Problem getting menus: " + response.ReasonPhrase)
            {
                StatusCode = (int)response.StatusCode
            };
        }

        public async Task<WLOperatorDTO> GetWLOperator(int id)
        {
            // The id is an int, so it goes into the query without encoding.
            var requestURI = $"{erpServiceURL}/api/Whitelabel/GetWhitelabel?id={id}";
            var response = await httpClient.GetAsync(requestURI);

            // The status check comes before reading the body, so an error page is never parsed as
            // a DTO.
            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException($"Problem getting whitelabel {id}: {response.ReasonPhrase}")
                { StatusCode = (int)response.StatusCode };
            }

            var responseContent = await response.Content.ReadFromJsonAsync<WLOperatorDTO>();

            return responseContent;
        }
        public async Task<List<WLOperatorDTO>> GetWLOperators()
        {
            var requestURI = $"{this.erpServiceURL}/api/Whitelabel/GetWhitelabels";
            var response = await httpClient.GetAsync(requestURI);

            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException("Problem getting whitelabels: " + response.ReasonPhrase)
                {
                    StatusCode = (int)response.StatusCode
                };
            }

            var returnResult = await response.Content.ReadFromJsonAsync<List<WLOperatorDTO>>();

            return returnResult;
        }

        public async Task<List<WLOperatorDTO>> GetWLWithSubscription()
        {
            // This uses the same request and error handling as GetWLOperators, but a different
            // endpoint; the exception message text is identical for both.
            var requestURI = $"{this.erpServiceURL}/api/Whitelabel/GetWLWithSubscriptions";
            var response = await httpClient.GetAsync(requestURI);

            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException("Problem getting whitelabels: " + response.ReasonPhrase)
                {
                    StatusCode = (int)response.StatusCode
                };
            }

            var returnResult = await response.Content.ReadFromJsonAsync<List<WLOperatorDTO>>();

            return returnResult;
        }

        public async Task<EmailForwardDTO> GetEmailForwardDTO(int id)
        {
            var requestURI = $"{this.erpServiceURL}/api/EmailForward/GetEmailForwardByID?id={id}";
            var response = await httpClient.GetAsync(requestURI);

            // Unlike the whitelabel calls, this exception carries neither the reason phrase nor a
            // StatusCode, so callers only get the message.
            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException($"Problem getting EmailForward");
            }
            
            var responseContent = await response.Content.ReadFromJsonAsync<EmailForwardDTO>();

            return responseContent;
        }
        public async Task<List<EmailForwardRuleDTO>> GetEmailForwardRules()
        {
            var requestURI = $"{this.erpServiceURL}/api/EmailForward/EmailForwardRules";
            var response = await httpClient.GetAsync(requestURI);

            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException($"Problem getting EmailForwardRules");
            }

            var responseContent = await response.Content.ReadFromJsonAsync<List<EmailForwardRuleDTO>>();

            return responseContent;
        }
        public async Task<List<EmailForwardDTO>> GetEmailForwardsByWL(int WlID)
        {
            // WlID is concatenated rather than interpolated; the result is the same because it is
            // an int.
            var requestURI = $"{this.erpServiceURL}/api/EmailForward/EmailForwardsByWL?WlID="+ WlID;
            var response = await httpClient.GetAsync(requestURI);

            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException($"Problem getting EmailForwards");
            }

            var responseContent = await response.Content.ReadFromJsonAsync<List<EmailForwardDTO>>();

            return responseContent; ;
        }

        /// <summary>
        /// Serializes the whole list with Newtonsoft as a UTF-8 JSON body and sends it by PUT. A
        /// failing status is not turned into an exception, so the caller must inspect the returned
        /// response.
        /// </summary>
        public async Task<HttpResponseMessage> UpdateEmailForwardRules(List<EmailForwardDTO> dto)
        {
            var rq = new HttpRequestMessage(HttpMethod.Put, $"{erpServiceURL}/api/EmailForward/UpdateEmailForwardRules")
            {
                Content = new StringContent(JsonConvert.SerializeObject(dto), Encoding.UTF8, "application/json")
            };

            var response = await httpClient.SendAsync(rq);

            return response;
        }

        /// <summary>
        /// Sends a single rule by POST, with the same unchecked-response contract as
        /// UpdateEmailForwardRules.
        /// </summary>
        public async Task<HttpResponseMessage> CreateEmailForwardRule(EmailForwardRuleDTO dto)
        {
            var rq = new HttpRequestMessage(HttpMethod.Post, $"{erpServiceURL}/api/EmailForward/EmailForwardRule")
            {
                Content = new StringContent(JsonConvert.SerializeObject(dto), Encoding.UTF8, "application/json")
            };

            var response = await httpClient.SendAsync(rq);

            return response;
        }

        /// <summary>
        /// Returns true only when the lookup succeeds and the body deserializes to a non-null
        /// phone. A 204 reply and a JSON null body both give false, and any non-success status
        /// throws. ConfigureAwait(false) lets the rest of the method continue off the caller's
        /// context.
        /// </summary>
        public async Task<bool> GetHotdeskPhoneByMAC(string mac)
        {
            var requestURI = $"{this.erpServiceURL}/api/Hotdesk/HotdeskPhonesByMac?mac={mac}";
            var response = await httpClient.GetAsync(requestURI).ConfigureAwait(false);

            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException($"Problem getting hotdeskphones");
            }

            // 204 counts as a success, so it must be tested after the success check and before
            // deserializing, because an empty body is not valid JSON.
            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                return false;
            }

            HotdeskPhoneDTO res = await response.Content.ReadFromJsonAsync<HotdeskPhoneDTO>();
            if (res != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The caller always gets a DTO rather than null: a 204 reply or a null body yields an
        /// empty CompanyAdditionalCustomerNumberDTO.
        /// </summary>
        async Task<CompanyAdditionalCustomerNumberDTO> IErpServiceApiClient.GetAdditionalCustomerNumber(int companyID, AdditionalCustomerNumberType numberType)
        {
            var requestURI = $"{this.erpServiceURL}/api/Company/GetAdditionalCustomerNumber";

            var builder = new UriBuilder(requestURI)
            {
                Port = -1
            };
            // ParseQueryString returns a collection whose ToString URL-encodes the pairs. For
            // example, companyID 42 gives "companyID=42&numberType=" followed by the enum member's
            // name, not its number.
            var query = HttpUtility.ParseQueryString(builder.Query);
            query["companyID"] = companyID.ToString();
            query["numberType"] = numberType.ToString();
            builder.Query = query.ToString();
            // The request URL is built from the plain path plus the encoded query, so it is
            // exactly base path, "?", then the pairs.
            string url = $"{requestURI}?{query}";

            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await this.httpClient.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException("Problem getting CerillionAccessNumber!");
            }
            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                return new CompanyAdditionalCustomerNumberDTO();
            }
            var content = await response.Content.ReadFromJsonAsync<CompanyAdditionalCustomerNumberDTO>();
            if (content == null)
            {
                return new CompanyAdditionalCustomerNumberDTO();
            }

            return content;
        }
        async Task<ErpResponseDTO> IErpServiceApiClient.AddOrUpdateAdditionalCustomerNumber(CompanyAdditionalCustomerNumberDTO dto)
        {
            var requestURI = $"{this.erpServiceURL}/api/Company/AddOrUpdateAdditionalCustomerNumber";

            var request = new HttpRequestMessage(HttpMethod.Post, requestURI)
            {
                Content = new StringContent(JsonConvert.SerializeObject(dto), Encoding.UTF8, "application/json")
            };

            var response = await this.httpClient.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException("Problem saving CerillionAccessNumber!");
            }

            // The save reply is read as ErpResponseDTO<int> and returned through the non-generic
            // ErpResponseDTO return type.
            return await response.Content.ReadFromJsonAsync<ErpResponseDTO<int>>();
        }

        async Task<ErpResponseDTO> IErpServiceApiClient.DeleteAdditionalCustomerNumber(int companyID, AdditionalCustomerNumberType numberType)
        {
            var requestURI = $"{this.erpServiceURL}/api/Company/DeleteAdditionalCustomerNumber";

            var builder = new UriBuilder(requestURI)
            {
                Port = -1
            };
            // The query is built the same way as in GetAdditionalCustomerNumber; the enum is sent
            // by name.
            var query = HttpUtility.ParseQueryString(builder.Query);
            query["companyID"] = companyID.ToString();
            query["numberType"] = numberType.ToString();
            builder.Query = query.ToString();
            string url = $"{requestURI}?{query}";

            var request = new HttpRequestMessage(HttpMethod.Delete, url);

            var response = await this.httpClient.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException($"Problem deleting AdditionalCustomerNumber of type {numberType} for Customer {companyID}!");
            }

            // The delete reply is typed with a bool payload, unlike the int payload of the save
            // call.
            return await response.Content.ReadFromJsonAsync<ErpResponseDTO<bool>>();
        }

        async Task<ErpResponseDTO> IErpServiceApiClient.CheckIfAdditionalCustomerNumberExistInOtherCompany(CompanyAdditionalCustomerNumberDTO dto)
        {
            string requestUri = $"{erpServiceURL}/api/Company/CheckIfAdditionalCustomerNumberExistInOtherCompany";

            // The lookup is sent as a POST with the DTO in the body, rather than as a GET with a
            // query.
            var request = new HttpRequestMessage(HttpMethod.Post, requestUri)
            {
                Content = new StringContent(JsonConvert.SerializeObject(dto), Encoding.UTF8, "application/json")
            };

            var response = await this.httpClient.SendAsync(request);

            if (!response.IsSuccessStatusCode)
            {
                throw new ApiException($"Problem looking up AdditionalCustomerNumber of type {dto.NumberType} for Customer {dto.Company}!");
            }

            return await response.Content.ReadFromJsonAsync<ErpResponseDTO<bool>>();

        }
    }
}
