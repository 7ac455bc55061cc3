using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using BackendService.WCF.DataService.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace jalvoTra
{
    public class CompanyLocationService : ICompanyLocationService
    {
        /// <summary>
        /// Base url for all API requests
        /// </summary>
        static string url => Helper.ApiProdURL + "/api/customer/Locations/v1/Numbers?company=";

        /// <summary>
        /// Credentials are fixed when the service is constructed, so later changes to the user's
        /// name or password are not sent.
        /// </summary>
        private readonly HttpClient client;

        public CompanyLocationService(IUser user)
        {
            //construct a new http client with a 2 sec request timeout
            client = new HttpClient() { Timeout = TimeSpan.FromSeconds(2) };

            // encode the username and password and set the basic authentication header
            var authenticationBytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(user.Username + ":" + user.Password);
            // The header is built from "username:password" in ISO-8859-1, so characters outside
            // Latin-1 are sent as '?'.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(authenticationBytes));
        }

        /// <summary>
        /// Get the custom setup for the company
        /// </summary>
        /// <param name="company"></param>
        /// <returns>LocationNumbersDTO if successful or throws not-found</returns>
        public async Task<LocationNumbersDTO> GetLocations(int company)
        {
            // The company number becomes the query value, so 42 gives company=42. After the
            // 2-second timeout, HttpClient throws TaskCanceledException.
            using (var response = await client.GetAsync(url + company.ToString()))
            using (var responseStream = new System.IO.StreamReader(await response.Content.ReadAsStreamAsync()))
            {
                // A non-success status throws HttpRequestException, so a missing company shows up
                // as an exception, not null.
                response.EnsureSuccessStatusCode();

                var responseString = responseStream.ReadToEnd();
                
                // JObject.Parse needs a JSON object. An array or an empty body throws
                // JsonReaderException.
                return (JObject.Parse(responseString).ToObject<LocationNumbersDTO>());
            }
        }

        /// <summary>
        /// Save to the api
        /// </summary>
        /// <param name="setup"></param>
        /// <returns></returns>
        public async Task SaveSetup(int company, LocationNumbersDTO setup)
        {
            // Posts to the same company query as GetLocations, using Newtonsoft default
            // serialization.
            var json = JsonConvert.SerializeObject(setup);
            var httpContent = new StringContent(json, Encoding.UTF8, "application/json");
            using (var response = await client.PostAsync(url + company.ToString(), httpContent))
            {
                response.EnsureSuccessStatusCode();
            }
        }
    }
}
