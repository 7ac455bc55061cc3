using System.Collections.Generic;
using Mobiles.Contracts.DTOs;

namespace Mobiles.Contracts.Events
{
    /// <summary>
    /// Asks for the given mobiles to be provisioned again at their network operator (for a port
    /// when IsPorting).
    /// </summary>
    public class UpdateNetworkOperatorEvent
    {
        public List<MobileDTO> Mobiles { get; set; }

        public bool IsPorting { get; set; }
    }

    /// <summary>
    /// Asks for a mobile to be suspended (Suspend true) or to have its suspension removed.
    /// </summary>
    public class SetMobileSuspendStateEvent<T>
    {
        public T Mobile { get; set; }

        public bool Suspend { get; set; }
    }
}
