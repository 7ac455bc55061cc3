/*
 * Extension methods turn an HttpResponseMessage into a ResponseDTO or ResponseDTO<T>. Each one
 * rejects error statuses other than 400, reads the body as text and deserializes it with camelCase
 * options unless the caller passes its own. When the result is null, or is a failure with no error
 * lists, the body is reread through ReadException and the exception it builds is thrown.
 */
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace CommonDTO.Extensions
{
    public  static class ResponseExtension
    {
        private static readonly JsonSerializerOptions defaultOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase
        };

        public static async Task<ResponseDTO> GetResponse(this HttpResponseMessage response, JsonSerializerOptions serializerOptions = null)
        {

            // A 400 is not thrown on, so its body is parsed like a successful one.
            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                response.EnsureSuccessStatusCode();
            }

            var strResponse = await response.Content.ReadAsStringAsync();

            if (serializerOptions == null)
            {
                serializerOptions = defaultOptions;
            }

            var res = JsonSerializer.Deserialize<ResponseDTO>(strResponse, serializerOptions);

            // If ReadException also gets null, as for a body of just null, res is returned as it
            // is and may itself be null.
            if (res == null || (!res.Success && res.Errors == null && res.GroupedErrors == null))
            {
                var exception = ReadException(strResponse);
                if (exception != null)
                    throw exception;
            }

            return res;
        }

        /// <summary>
        /// A root string property named exactly Message becomes the text of a new Exception;
        /// otherwise the exception deserialized from the JSON is returned.
        /// </summary>
        private static System.Exception ReadException(string json)
        {
            var exception = JsonSerializer.Deserialize<System.Exception>(json);
            if (exception == null)
                return null;
            using (var doc = JsonDocument.Parse(json))
            {
                return doc.RootElement.TryGetProperty("Message", out var message) && message.ValueKind == JsonValueKind.String
                    ? new System.Exception(message.GetString())
                    : exception;
            }
        }

        public static async Task<ResponseDTO<T>> GetResponse<T>(this HttpResponseMessage response, JsonSerializerOptions serializerOptions = null)
        {
            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                response.EnsureSuccessStatusCode();
            }

            var strResponse = await response.Content.ReadAsStringAsync();

            if (serializerOptions == null)
            {
                serializerOptions = defaultOptions;
            }

            var res = JsonSerializer.Deserialize<ResponseDTO<T>>(strResponse, serializerOptions);

            if (res == null || (!res.Success && res.Errors == null && res.GroupedErrors == null))
            {
                var exception = ReadException(strResponse);
                if (exception != null)
                    throw exception;
            }

            return res;
        }
    }
}
