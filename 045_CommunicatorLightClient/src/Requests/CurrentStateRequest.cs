/*
 * Body for GetCurrentStates, naming the company and the event type names whose current state is
 * requested.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests 
{
    public class CurrentStateRequest 
    {
        [JsonProperty("company")]
        public int Company { get; set; }

        [JsonProperty("eventTypes")]
        public List<string> EventTypes { get; set; }
    }
}
