/*
 * Body of RemoveMemberFromQueue; the member is named by iface, and the queue is named in the URL.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests
{
    public class RemoveMemberRequest
    {
        [JsonProperty("company")]
        public int Company { get; set; }

        [JsonProperty("iface")]
        public string Iface { get; set; }
    }
}
