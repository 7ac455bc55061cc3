/*
 * Body of SetDualCall and RemoveDualCall; RemoveDualCall leaves DualExtension unset, so it stays
 * null.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests
{
    public class SetDualCallRequest
    {
        [JsonProperty("company")]
        public int Company { get; set; }

        [JsonProperty("dualExtension")]
        public string DualExtension { get; set; }
    }
}
