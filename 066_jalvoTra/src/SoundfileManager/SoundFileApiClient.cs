/*
 * Sends each copy or move request to one POST route of the sound file service, with the source and
 * target passed as query values and no request body. The four public methods differ only in their
 * route. The music on hold calls pass null for both languages, so those keys are dropped from the
 * query. The HttpClient and base address are set once in the constructor and shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using ResponseDTO = CommonDTO.ResponseDTO;
using Microsoft.Extensions.Configuration;

namespace jalvoTra
{
    /// <summary>
    /// HTTP client for the sound file service, which copies and moves the stored files between
    /// components and companies. A failed call comes back as an unsuccessful ResponseDTO whose
    /// Message is the HTTP reason phrase.
    /// </summary>
    public class SoundFileApiClient : ISoundFileApiClient
    {
        private readonly HttpClient httpClient;
        /// <summary>
        /// Read only in the constructor, so later changes to the setting do not reach this
        /// instance.
        /// </summary>
        private readonly string soundfilesUrl;

        /// <summary>
        /// The "soundfilesUrl" setting ends with a slash, so routes are appended without one.
        /// </summary>
        public SoundFileApiClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            this.soundfilesUrl = configuration["soundfilesUrl"];
        }

        public Task<ResponseDTO> CopySoundFile(string fromLanguage, string fromExtension, string fromCompanyID, string fromSubID, string toLanguage, string toExtension, string toCompanyID, string toSubID)
        {
            return Post("SoundFiles/Copy", fromLanguage, fromExtension, fromCompanyID, fromSubID, toLanguage, toExtension, toCompanyID, toSubID);
        }

        public Task<ResponseDTO> MoveSoundFile(string fromLanguage, string fromExtension, string fromCompanyID, string fromSubID, string toLanguage, string toExtension, string toCompanyID, string toSubID)
        {
            return Post("SoundFiles/Move", fromLanguage, fromExtension, fromCompanyID, fromSubID, toLanguage, toExtension, toCompanyID, toSubID);
        }

        public Task<ResponseDTO> CopyMusicOnHold(string fromExtension, string fromCompanyID, string fromSubID, string toExtension, string toCompanyID, string toSubID)
        {
            // With both languages null the query carries six keys: the extension, company id and
            // sub id of each side.
            return Post("MusicOnHold/Copy", null, fromExtension, fromCompanyID, fromSubID, null, toExtension, toCompanyID, toSubID);
        }

        public Task<ResponseDTO> MoveMusicOnHold(string fromExtension, string fromCompanyID, string fromSubID, string toExtension, string toCompanyID, string toSubID)
        {
            return Post("MusicOnHold/Move", null, fromExtension, fromCompanyID, fromSubID, null, toExtension, toCompanyID, toSubID);
        }

        /// <summary>
        /// Sends the source and target as query values; null values (no language, no sub id) are
        /// left out.
        /// </summary>
        private async Task<ResponseDTO> Post(string route, string fromLanguage, string fromExtension, string fromCompanyID, string fromSubID, string toLanguage, string toExtension, string toCompanyID, string toSubID)
        {
            var values = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("fromLanguage", fromLanguage),
                new KeyValuePair<string, string>("fromExtension", fromExtension),
                new KeyValuePair<string, string>("fromCompanyId", fromCompanyID),
                new KeyValuePair<string, string>("fromSubId", fromSubID),
                new KeyValuePair<string, string>("toLanguage", toLanguage),
                new KeyValuePair<string, string>("toExtension", toExtension),
                new KeyValuePair<string, string>("toCompanyId", toCompanyID),
                new KeyValuePair<string, string>("toSubId", toSubID)
            };
            // Keys keep the list order and values are percent-escaped, so a space becomes %20 and
            // an ampersand %26. For example, extension "200" and company "5" alone give
            // "fromExtension=200&fromCompanyId=5".
            var query = string.Join("&", values.Where(v => v.Value != null).Select(v => v.Key + "=" + Uri.EscapeDataString(v.Value)));

            // If every value were null the query would be empty and the address would end in a
            // bare "?".
            var response = await httpClient.PostAsync($"{soundfilesUrl}{route}?{query}", null);
            if (!response.IsSuccessStatusCode)
            {
                // Only the reason phrase is kept: the numeric status and any error body are
                // dropped.
                return new ResponseDTO(false) { Message = response.ReasonPhrase };
            }
            // A body that is not valid JSON throws from this read instead of producing an
            // unsuccessful ResponseDTO.
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
