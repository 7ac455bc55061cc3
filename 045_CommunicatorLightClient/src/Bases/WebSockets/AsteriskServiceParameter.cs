using System.Collections.Generic;

namespace Communicator.Light.Client.Bases.WebSockets
{
    /// <summary>
    /// Parameters of a phone-event subscription: the companies, and the event type names wanted
    /// (null for all).
    /// </summary>
    public class AsteriskServiceParameter
    {
        public List<int> Companies { get; set; }

        public List<string> Events { get; set; }
    }
}
