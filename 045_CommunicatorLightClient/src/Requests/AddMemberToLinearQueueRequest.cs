/*
 * Body of AddMemberToLinearQueue; the queue name travels in the URL, and priority is nullable
 * here, unlike in AddMemeberRequest.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests
{
    public class AddMemberToLinearQueueRequest
    {
        [JsonProperty("company")]
        public int Company { get; set; }

        [JsonProperty("extension")]
        public string Extension { get; set; }

        [JsonProperty("position")]
        public int Position { get; set; }

        [JsonProperty("priority")]
        public int? Priority { get; set; }
    }
}
