/*
 * Fetches all texts of one language over HTTP from the gateway's Translations path and returns
 * them as a ResponseDTO. A 401 or 403 is turned into an ErrorDTO with the status code, and every
 * other answer is deserialized as the body.
 */
using System;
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
    /// Reads translations from the translation service behind the gateway ("ipofficeGatewayUrl").
    /// </summary>
    public class TranslationService : ITranslationService
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public TranslationService(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Read once per instance. A missing setting is null, which leaves just
            // "/Translations".
            baseUrl = configuration["ipofficeGatewayUrl"] + "/Translations";
        }

        public async Task<ResponseDTO<List<TranslationSimpleDTO>>> GetTranslations(string language)
        {
            // EscapeDataString keeps a code such as "da" unchanged but escapes characters like "/"
            // or spaces, so the code stays one path segment. A null language throws
            // ArgumentNullException.
            HttpResponseMessage response = await client.GetAsync(baseUrl + "/v1/Translations/" + Uri.EscapeDataString(language));
            // 401 and 403 may come without a ResponseDTO body; any other status is read as one.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<TranslationSimpleDTO>>(new ErrorDTO((int)response.StatusCode, "No access to Translations endpoint"));
            }

            // A body that is not valid JSON makes this throw instead of returning an ErrorDTO, and
            // a JSON null gives null.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<TranslationSimpleDTO>>>();
        }
    }
}
