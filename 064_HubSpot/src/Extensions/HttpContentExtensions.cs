using CommonDTO;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace HubSpot.Extensions
{
    /// <summary>
    /// Reads the gateway's ResponseDTO from a reply body. The HTTP status is not looked at: the
    /// gateway states success or failure in the body itself.
    /// </summary>
    public static class HttpContentExtensions
    {
        // The gateway answers in camelCase and may send enums by name; the repositories post
        // PascalCase with enums as numbers, which the gateway accepts.
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() }
        };

        public static async Task<ResponseDTO> GetResponse(this HttpContent content)
        {
            var body = await content.ReadAsStringAsync();
            return Deserialize<ResponseDTO>(body) ?? new ResponseDTO(NotAResponse(body));
        }

        public static async Task<ResponseDTO<T>> GetResponse<T>(this HttpContent content)
        {
            var body = await content.ReadAsStringAsync();
            return Deserialize<ResponseDTO<T>>(body) ?? new ResponseDTO<T>(NotAResponse(body));
        }

        /// <summary>
        /// An empty body or one that is not JSON gives null, so the caller sees a failed response
        /// instead of an exception.
        /// </summary>
        private static TResponse Deserialize<TResponse>(string body) where TResponse : class
        {
            if (string.IsNullOrWhiteSpace(body))
                return null;

            try
            {
                return JsonSerializer.Deserialize<TResponse>(body, options);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static List<ErrorDTO> NotAResponse(string body)
        {
            var message = string.IsNullOrWhiteSpace(body) ? "The gateway sent an empty reply" : body;
            return new List<ErrorDTO> { new ErrorDTO(0, message) };
        }
    }
}
