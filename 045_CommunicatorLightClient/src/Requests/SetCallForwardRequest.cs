/*
 * Body of SetCallForward, holding the forwarding target; the forwarded extension itself is named
 * in the URL.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests
{
    public class SetCallForwardRequest
    {
        [JsonProperty("company")]
        public int Company { get; set; }

        [JsonProperty("callForwardExtension")]
        public string CallForwardExtension { get; set; }
    }
}
