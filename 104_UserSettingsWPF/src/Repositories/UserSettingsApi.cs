/*
 * Base for the repositories: it holds the shared HttpClient and the service root URL and wraps
 * GET, POST, PUT and DELETE. Each wrapper returns the JSON response body deserialized into the
 * requested type. Subclasses build full URLs from apiUrl and call these helpers.
 */
using CommonDTO;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace UserSettingsWPF.Repositories
{
    /// <summary>
    /// Calls the user settings service behind the gateway (configuration key "ipofficeGatewayUrl",
    /// route prefix "/UserSettings"). Failures are read from the ResponseDTO body; the HTTP status
    /// is not inspected.
    /// </summary>
    public abstract class UserSettingsApi
    {
        private readonly HttpClient client;
        protected readonly string apiUrl;

        protected UserSettingsApi(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // A missing configuration key yields null, and null plus a string gives just
            // "/UserSettings", a relative URL.
            apiUrl = configuration["ipofficeGatewayUrl"] + "/UserSettings";
        }

        protected async Task<T> Get<T>(string url)
        {
            var response = await client.GetAsync(url);
            // The body is read whatever the status code, so the caller learns of a failure only
            // through fields of the deserialized value.
            return await response.Content.ReadFromJsonAsync<T>();
        }

        protected async Task<ResponseDTO<T>> Post<T>(string url, T value)
        {
            var response = await client.PostAsJsonAsync(url, value);
            // The reply is read as ResponseDTO<T> for the same T that was sent.
            return await response.Content.ReadFromJsonAsync<ResponseDTO<T>>();
        }

        protected async Task<ResponseDTO<T>> Put<T>(string url, T value)
        {
            var response = await client.PutAsJsonAsync(url, value);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<T>>();
        }

        protected async Task<ResponseDTO> Delete(string url)
        {
            var response = await client.DeleteAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
    }
}
