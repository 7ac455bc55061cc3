/*
 * Uploads a local file of prefixes as multipart form data and passes the upload settings as query
 * parameters. The file is opened from disk, streamed in the request and closed once the service
 * has replied.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using ApiClients.PrefixesAPI;
using PrefixNVImporter.Contracts.DTOs;

namespace ApiClients.PrefixesAPI
{
    /// <summary>
    /// Client for the prefix upload endpoint, reached through the gateway named by the
    /// "jalvanoGatewayUrl" setting.
    /// </summary>
    public class PrefixesClient : IPrefixesClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;
        public PrefixesClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // The trailing slash is why the route below starts with "v1" and has no leading slash.
            this.apiUrl = configuration["jalvanoGatewayUrl"] + "/Prefixes/";
        }


        public async Task<ResponseDTO> UploadPrefixes(int companyId, string file, PrefixUploadConfigurationDTO configuration)
        {
            var requestUri = $"{apiUrl}v1/Prefixes/{companyId}/Upload?RemoveExisting={configuration.RemoveExisting}&HasHeader={configuration.HasHeader}&CSVSeperator={configuration.CSVSeperator}";

            foreach (var columnOrder in configuration.ColumnOrder)
            {
                // Each column becomes its own repeated parameter, keeping the list's order; for
                // example, [2, 0, 1] appends &ColumnOrder=2&ColumnOrder=0&ColumnOrder=1.
                requestUri += "&ColumnOrder=" + columnOrder;
            }

            var stream = File.OpenRead(file);

            MultipartFormDataContent content = new MultipartFormDataContent();
            content.Add(new StreamContent(stream), "file", Path.GetFileName(file));

            var response = await client.PostAsync(requestUri, content);

            // The stream is closed only after PostAsync completes, because the StreamContent reads
            // the file while the request is being sent.
            stream.Close();

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
