/*
 * Body that LogCallForwardPBX posts, carrying every argument of that method. The JSON names are
 * fixed by the attributes: "scheduleID" keeps its capital letters while "employeeId" does not.
 */
using Newtonsoft.Json;

namespace Communicator.Light.Client.Requests 
{
    public class LogCallForwardPBXRequest
    {
        [JsonProperty("company")]
        public int Company { get; set; }

        [JsonProperty("employeeId")]
        public int EmployeeId { get; set; }

        [JsonProperty("extension")]
        public string Extension { get; set; }

        [JsonProperty("callForwardExtension")]
        public string CallForwardExtension { get; set; }

        [JsonProperty("scheduleID")]
        public int ScheduleID { get; set; }

        [JsonProperty("isRemoved")]
        public bool IsRemoved { get; set; }
    }
}
