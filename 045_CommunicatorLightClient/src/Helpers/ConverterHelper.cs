/*
 * Turns any HttpResponseMessage into a RestResponse<T>. It reads the body as text and deserializes
 * it with AsteriskEventConverter registered, so AsteriskEvent payloads arrive as their concrete
 * classes.
 */
using Communicator.Light.Client.Converters;
using Communicator.Light.Client.Responses;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Communicator.Light.Client.Helpers
{
    public static class ConverterHelper
    {
        public static async Task<RestResponse<T>> GetResponse<T>(this HttpResponseMessage response)
        {
            try
            {
                var converters = new JsonConverter[] { new AsteriskEventConverter() };
                var json = await response.Content.ReadAsStringAsync();

                // The status code is used only in the failure branch; a body that parses is
                // returned as written, even with a non-success status.
                var result = JsonConvert.DeserializeObject<RestResponse<T>>(json, new JsonSerializerSettings
                {
                    Converters = converters
                });
                // An empty body deserializes to null, and throwing here routes it to the same
                // fallback as malformed JSON.
                if (result == null)
                    throw new JsonSerializationException("Empty response body");
                return result;
            }
            catch (Exception)
            {
                // Any exception becomes Success=false with the HTTP status as the fault code; for
                // example, an empty 404 reply gives ErrorStatusCode 404.
                return new RestResponse<T>
                {
                    Success = false,
                    Fault = new RestFault("Could not DeserializeObject", "Could not DeserializeObject", (int)response.StatusCode)
                };
            }
        }
    }
}
