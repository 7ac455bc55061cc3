/*
 * Reads and writes summary settings over HTTP on the SummarySettings path, using the Client, url
 * and GetResponse members inherited from CustomerContractApi. The two read methods unwrap the
 * response and throw when it fails. They use the first server error message, or a fallback text
 * with the HTTP status code when there is none. Create, update and delete return the ResponseDTO
 * as is, so callers must check Success themselves. Create and update send the setting as a UTF-8
 * JSON body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using CustomerContracts.PresentationTypes;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace CustomerContracts.Repositories
{
    public class WLSummarySettingsRepository : CustomerContractApi, IWLSummarySettingsRepository
    {
        public WLSummarySettingsRepository(HttpClient client, IConfiguration configuration) : base(client, configuration)
        {

        }

        public async Task<List<WLSummarySetting>> GetSettings()
        {
            var response = await Client.GetAsync(url + "SummarySettings");
            ResponseDTO<List<WLSummarySetting>> result = await GetResponse<List<WLSummarySetting>>(response);

            if (result.Success)
            {
                return result.Data;
            }
            else
            {
                // Example: a 404 with no error list gives "Failed to get Summary Settings."
                // followed by two line breaks and "StatusCode: NotFound".
                var error = result.Errors != null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get Summary Settings.\r\n\r\nStatusCode: {response.StatusCode}";

                // A plain Exception is thrown, so callers can only tell failures apart by their
                // message.
                throw new Exception(error);
            }
        }

        public async Task<WLSummarySetting> GetSetting(int id)
        {
            // The id goes into the path, so id 7 requests SummarySettings/7.
            var response = await Client.GetAsync($"{url}SummarySettings/{id}");

            ResponseDTO<WLSummarySetting> result = await GetResponse<WLSummarySetting>(response);

            if (result.Success)
            {
                var contracts = result.Data;
                return contracts;
            }
            else
            {
                var error = result.Errors != null && result.Errors.Any() ? result.Errors.First().Message : $"Failed to get Summary Settings.\r\n\r\nStatusCode: {response.StatusCode}";

                throw new Exception(error);
            }

        }

        public async Task<ResponseDTO<WLSummarySetting>> CreateSetting(WLSummarySettingDTO setting)
        {
            var myContent = JsonConvert.SerializeObject(setting);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            // The JSON is turned into bytes by hand, so the content type must be set explicitly
            // for the body to be read as JSON.
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var response = await Client.PostAsync(url + "SummarySettings", byteContent);

            return await GetResponse<WLSummarySetting>(response);
        }

        public async Task<ResponseDTO<WLSummarySetting>> UpdateSetting(WLSummarySettingDTO setting)
        {
            var myContent = JsonConvert.SerializeObject(setting);
            var buffer = Encoding.UTF8.GetBytes(myContent);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // PUT goes to the same path as create with no id in the URL, so the setting is sent
            // only in the body.
            var response = await Client.PutAsync(url + "SummarySettings", byteContent);

            return await GetResponse<WLSummarySetting>(response);
        }

        public async Task<ResponseDTO> DeleteSetting(int id)
        {
            var response = await Client.DeleteAsync($"{url}SummarySettings/{id}");

            return await GetResponse<ResponseDTO>(response);
        }

    }
}
