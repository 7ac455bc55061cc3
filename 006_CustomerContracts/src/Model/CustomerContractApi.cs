/*
 * Base for API clients of the contracts service. It reads the service address from the
 * ContractsUrl configuration key and keeps the injected HttpClient for derived classes. Both
 * GetResponse overloads read the body as JSON into a ResponseDTO. If nothing parses, or a failure
 * carries no Errors, they try to read the body as an Exception and throw it.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;

namespace CustomerContracts.Model
{
    public abstract class CustomerContractApi
    {
        protected string url;
        protected HttpClient Client { get; set; }
        public CustomerContractApi(HttpClient client, IConfiguration configuration)
        {
            url = configuration["ContractsUrl"];
            Client = client;
        }

        protected async Task<ResponseDTO> GetResponse(HttpResponseMessage response)
        {
            var jsonString = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ResponseDTO>(jsonString);
            // A failed response with Errors set is returned for the caller to inspect. If the
            // exception parse also yields null, the null or failed result is returned unchanged.
            if (result == null || (!result.Success && result.Errors == null))
            {
                var exception = JsonConvert.DeserializeObject<System.Exception>(jsonString);
                if (exception != null)
                {
                    throw exception;
                }
            }
            return result;
        }

        protected async Task<ResponseDTO<T>> GetResponse<T>(HttpResponseMessage response)
        {
            var jsonString = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ResponseDTO<T>>(jsonString);
            if (result == null || (!result.Success && result.Errors == null))
            {
                var exception = JsonConvert.DeserializeObject<System.Exception>(jsonString);
                if (exception != null)
                {
                    throw exception;
                }
            }
            return result;
        }

    }
}
