/*
 * Base class for the HTTP repositories: it holds the service base URL read from the MobileUrl
 * configuration key and the HttpClient, and turns replies into ResponseDTO objects.
 */
using Mobiles.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Mobiles.Model
{
    public abstract class MobileApi
    {
        /// <summary>
        /// Subclasses append relative paths straight onto this value, so it must end with a
        /// separator for the joined URLs to form correctly.
        /// </summary>
        protected string url;
        protected HttpClient Client { get; set; }

		public MobileApi(HttpClient client,IConfiguration configuration)
        {
            this.url = configuration["MobileUrl"];
           
            Client = client;
        }

        protected async Task<ResponseDTO> GetResponse(HttpResponseMessage response) 
        {
            // A 400 reply is let through so its body can still be parsed into the result; any
            // other non-2xx status throws HttpRequestException here.
            if (response.StatusCode != HttpStatusCode.BadRequest) 
            {
                response.EnsureSuccessStatusCode();
            }

            var jsonString = await response.Content.ReadAsStringAsync();
            ResponseDTO result = JsonConvert.DeserializeObject<ResponseDTO>(jsonString);
            // When the body does not parse into a result, or reports failure with neither Errors
            // nor GroupedErrors, it is reread as a serialized Exception and thrown; if that also
            // yields null, the possibly null result is returned.
            if (result == null || (!result.Success && result.Errors == null && result.GroupedErrors == null)) 
            {
                var exc= JsonConvert.DeserializeObject<Exception>(jsonString);
                if (exc != null)
                    throw exc;
            }
            return result;
        }
        /// <summary>
        /// Follows the same flow as the non-generic overload, with the payload typed as T.
        /// </summary>
        protected async Task<ResponseDTO<T>> GetResponse<T>(HttpResponseMessage response)
        {
            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                response.EnsureSuccessStatusCode();
            }
            string jsonString = await response.Content.ReadAsStringAsync();
            ResponseDTO<T> result = JsonConvert.DeserializeObject<ResponseDTO<T>>(jsonString);
            if (result == null || (!result.Success && result.Errors == null && result.GroupedErrors == null))
            {
                var exc = JsonConvert.DeserializeObject<Exception>(jsonString);
                if (exc != null)
                    throw exc;
            }
            return result;
        }
    }
}
