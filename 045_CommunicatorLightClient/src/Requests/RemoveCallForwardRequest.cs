/*
 * Company-only body sent with the DELETE in RemoveCallForward; the extension goes in the URL.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests
{
    public class RemoveCallForwardRequest
    {
        [JsonProperty("company")]
        public int Company { get; set; }
    }
}
