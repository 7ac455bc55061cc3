using System.Collections.Generic;

namespace AsteriskService.Services.DTO.Events
{
    /// <summary>
    /// Base of every event the phone service sends, over the websocket or in the current-state list.
    /// </summary>
    public class AsteriskEvent
    {
        /// <summary>
        /// Short class name of the event, e.g. "PeerStateEvent"; readers pick the concrete class by it.
        /// </summary>
        public string Type => GetType().Name;

        public int CompanyID { get; set; }

        /// <summary>
        /// Raw values of the event by name, e.g. "CallerId", "RawStatus", "UserAgent".
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();
    }
}
