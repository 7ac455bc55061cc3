/*
 * Looks up address data and Danish postal codes from the ERP service's address-info API. All four
 * methods follow one pattern: append an endpoint to the configured ErpURL, add query parameters by
 * string concatenation, send a GET, and on a 2xx status deserialize the JSON body into a list. Any
 * other status becomes an HttpRequestException carrying the reason phrase and the numeric code, so
 * callers must catch that exception rather than test for an empty result.
 */
using System;
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http.Json;

namespace ApiClients.CountryAddressAPI
{
	public class CountryAddressClient: ICountryAddressClient
    {
        private readonly HttpClient httpClient;
        private readonly string erpServiceURL;
        public CountryAddressClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            // Each endpoint is appended starting with '/', so a trailing '/' on this setting would
            // give a double slash.
            this.erpServiceURL = configuration["ErpURL"];
        }

        /// <summary>
        /// Matches on street name alone; the overload below narrows the same lookup with a postal
        /// code.
        /// </summary>
        public async Task<List<AddressDTO>> GetDKCPRPostdistrikt(string streetname)
        {
            string requestURI = erpServiceURL + "/api/addressinfo/GetDKCPRPostdistriktByStreetname";

            string parameters = "streetname=" + streetname;

            HttpResponseMessage response = await httpClient.GetAsync(requestURI + "?" + parameters);

            if (response.IsSuccessStatusCode)
            {
                List<AddressDTO> responseContent = await response.Content.ReadFromJsonAsync<List<AddressDTO>>();
                return responseContent;
            }
            else
            {
                // A 404 with reason 'Not Found' surfaces as 'Not Found - StatusCode = 404'; the
                // cast to int puts the number, not the enum name, into the message.
                throw new HttpRequestException($"{response.ReasonPhrase} - StatusCode = {(int)response.StatusCode}");
            }
        }

        public async Task<List<AddressDTO>> GetDKCPRPostdistrikt(string streetname, string postalcode)
        {
            string requestURI = erpServiceURL + "/api/addressinfo/GetDKCPRPostdistriktByStreetnameAndPostalCode";

            string parameters = "streetname=" + streetname;

            // With streetname 'Vej' and postalcode '8000' the final URI ends in
            // '...ByStreetnameAndPostalCode?streetname=Vej&postalcode=8000'.
            parameters += "&postalcode=" + (postalcode);

            string fullRequestUri = requestURI + "?" + parameters;

            HttpResponseMessage response = await httpClient.GetAsync(fullRequestUri);

            if (response.IsSuccessStatusCode)
            {
                List<AddressDTO> responseContent = await response.Content.ReadFromJsonAsync<List<AddressDTO>>();
                return responseContent;
            }
            else
            {
                throw new HttpRequestException($"{response.ReasonPhrase} - StatusCode = {(int)response.StatusCode}");
            }
        }

        public async Task<List<AddressDTO>> GetCountryAddresses(string streetname, string countrycode)
        {
            string requestURI = erpServiceURL + "/api/addressinfo/GetCountryAddresses";

            string parameters = "streetname=" + streetname;
            // Same query layout as the postal-code overload, with countrycode as the second
            // parameter.
            parameters += "&countrycode=" + countrycode; ;

            HttpResponseMessage response = await httpClient.GetAsync(requestURI + "?" + parameters);

            if (response.IsSuccessStatusCode)
            {
                List<AddressDTO> responseContent = await response.Content.ReadFromJsonAsync<List<AddressDTO>>();
                return responseContent;
            }
            else
            {
                throw new HttpRequestException($"{response.ReasonPhrase} - StatusCode = {(int)response.StatusCode}");
            }
        }

        public async Task<List<string>> GetDanishZipCodes()
        {
            // Takes no parameters and returns the codes as plain strings rather than AddressDTO
            // records.
            string requestURI = erpServiceURL + "/api/AddressInfo/GetDanishZipCodes";

            HttpResponseMessage response = await httpClient.GetAsync(requestURI);

            if (response.IsSuccessStatusCode)
            {
                List<string> responseContent = await response.Content.ReadFromJsonAsync<List<string>>();
                return responseContent;
            }
            else
            {
                throw new HttpRequestException($"{response.ReasonPhrase} - StatusCode = {(int)response.StatusCode}");
            }
        }

    }
}
