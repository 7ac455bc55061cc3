/*
 * Fetches the language list over HTTP from the gateway's Translations path and returns it as a
 * ResponseDTO. A 401 or 403 becomes an ErrorDTO that carries the status code. Any other answer is
 * read as a ResponseDTO body.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Translations.Interfaces.Services;
using TranslationsService.Contracts.DTOs;

namespace Translations.Services
{
    /// <summary>
    /// Reads the languages from the translation service behind the gateway ("ipofficeGatewayUrl").
    /// </summary>
    public class LanguageService : ILanguageService
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public LanguageService(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // A missing setting reads as null here, which leaves just "/Translations".
            baseUrl = configuration["ipofficeGatewayUrl"] + "/Translations";
        }

        public async Task<ResponseDTO<List<LanguageDTO>>> GetLanguages(bool onlyActive)
        {
            // The flag is written as lowercase text. For example, onlyActive true requests
            // "/v1/Languages?onlyActive=true" under the base URL.
            HttpResponseMessage response = await client.GetAsync(baseUrl + "/v1/Languages?onlyActive=" + (onlyActive ? "true" : "false"));
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<LanguageDTO>>(new ErrorDTO((int)response.StatusCode, "No access to Translations endpoint"));
            }

            // Every other status, errors included, is parsed as JSON. A body that is not valid
            // JSON makes ReadFromJsonAsync throw, and a JSON null gives null.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<LanguageDTO>>>();
        }
    }
}
