/*
 * Company-only body shared by SetDND, RemoveDND, SetPause and RemovePause.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests
{
    public class DNDRequest
    {
        [JsonProperty("company")]
        public int Company { get; set; }
    }
}
