/*
 * Company-only body shared by ToggleSwitchLeg and ToggleSwitchBoxLeg.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests
{
    public class ToggleSwitchLegRequest
    {
        [JsonProperty("company")]
        public int Company { get; set; }
    }
}
