using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BackendService.WCF.Client.Impl
{
    /// <summary>
    /// Calls one REST service of the backend: the address is the base address, the service route
    /// and the method, with every "@name" of the method replaced by the matching ServiceParameter
    /// (URL-escaped). A body is sent as JSON, or as the raw bytes of a Stream, with POST; a call
    /// without a body is a GET. The caller's access token goes along as a bearer token. An answer
    /// other than success throws HttpRequestException with the answer's text.
    /// </summary>
    public class WCFRestClient
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromMinutes(10) };
        private readonly string accessToken;
        private readonly string serviceUrl;

        public WCFRestClient(string accessToken, string baseUrl, string route)
        {
            this.accessToken = accessToken;
            serviceUrl = (baseUrl ?? string.Empty).TrimEnd('/') + "/" + (route ?? string.Empty).Trim('/') + "/";
        }

        public Task<List<T>> CallServiceListResult<T>(string method, object body) =>
            CallServiceListResult<T>(method, null, body);

        public async Task<List<T>> CallServiceListResult<T>(string method, IEnumerable<ServiceParameter> parameters, object body = null)
        {
            var text = await CallService(method, parameters, body).ConfigureAwait(false);
            return string.IsNullOrWhiteSpace(text) ? new List<T>() : JsonConvert.DeserializeObject<List<T>>(text);
        }

        public async Task<T> CallServiceSingleResult<T>(string method, IEnumerable<ServiceParameter> parameters, object body = null)
        {
            var text = await CallService(method, parameters, body).ConfigureAwait(false);
            return string.IsNullOrWhiteSpace(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
        }

        public Task<string> CallService(string method, object body) => CallService(method, null, body);

        /// <summary>The answer's text.</summary>
        public async Task<string> CallService(string method, IEnumerable<ServiceParameter> parameters, object body = null)
        {
            using (var response = await Send(method, parameters, body).ConfigureAwait(false))
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// The answer's bytes with the file name from its Content-Disposition header (or the last
        /// part of the route when it has none).
        /// </summary>
        public async Task<DownloadedFile> DownloadFile(string method, IEnumerable<ServiceParameter> parameters = null, object body = null)
        {
            using (var response = await Send(method, parameters, body).ConfigureAwait(false))
            {
                var disposition = response.Content.Headers.ContentDisposition;
                var name = disposition?.FileNameStar ?? disposition?.FileName?.Trim('"');
                if (string.IsNullOrEmpty(name))
                    name = Path.GetFileName(ResolveMethod(method, parameters).Split('?')[0]);
                return new DownloadedFile
                {
                    FileName = name,
                    FileData = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false)
                };
            }
        }

        /// <summary>The stream's bytes, gzip-compressed and Base64-encoded, as the services take files in JSON.</summary>
        public async Task<string> EncodeAndCompressStream(Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                using (var gzip = new GZipStream(buffer, CompressionMode.Compress, true))
                    await stream.CopyToAsync(gzip).ConfigureAwait(false);
                return Convert.ToBase64String(buffer.ToArray());
            }
        }

        private async Task<HttpResponseMessage> Send(string method, IEnumerable<ServiceParameter> parameters, object body)
        {
            var address = serviceUrl + ResolveMethod(method, parameters).TrimStart('/');
            var request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, address);
            if (!string.IsNullOrEmpty(accessToken))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            if (body is Stream stream)
                request.Content = new StreamContent(stream);
            else if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            var response = await http.SendAsync(request).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                var text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                response.Dispose();
                throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {text}");
            }
            return response;
        }

        /// <summary>
        /// The method with each parameter's name replaced by its value; longer names first, so
        /// "@maxEmployees" is not taken for "@max".
        /// </summary>
        private static string ResolveMethod(string method, IEnumerable<ServiceParameter> parameters)
        {
            var result = method ?? string.Empty;
            foreach (var p in (parameters ?? Enumerable.Empty<ServiceParameter>()).OrderByDescending(p => p.Name.Length))
                result = result.Replace(p.Name, Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty));
            return result;
        }
    }
}
