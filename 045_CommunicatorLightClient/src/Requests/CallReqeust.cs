/*
 * Body that MakeCall posts to Calls. The JSON names are fixed by the attributes, and both
 * description fields stay null when the caller omits them.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests
{
    public class CallReqeust
    {
        [JsonProperty("company")]
        public int Company { get; set; }

        [JsonProperty("from")]
        public string From { get; set; }

        [JsonProperty("to")]
        public string To { get; set; }

        [JsonProperty("fromDescription")]
        public string FromDescription { get; set; }

        [JsonProperty("toDescription")]
        public string ToDescription { get; set; }
    }
}
