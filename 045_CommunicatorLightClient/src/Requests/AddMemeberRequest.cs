/*
 * Body sent by AddMemberToQueue; the queue is named in the URL path, so only company, extension
 * and priority appear here.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests
{
    public class AddMemeberRequest
    {
        [JsonProperty("company")]
        public int Company { get; set; }

        [JsonProperty("extension")]
        public string Extension { get; set; }

        [JsonProperty("priority")]
        public int Priority { get; set; }
    }
}
