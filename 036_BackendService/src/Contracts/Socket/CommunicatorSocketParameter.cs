using System.Collections.Generic;

namespace BackendService.Contracts.Socket
{
    /// <summary>
    /// Parameters of a communicator websocket subscription: the companies whose notifications are wanted.
    /// </summary>
    public class CommunicatorSocketParameter
    {
        public List<int> Companies { get; set; }
    }
}
