using System;
using System.Collections.Generic;

namespace BackendService.WCF.DataService.Contracts
{
    /// <summary>
    /// Where and how a client connects to one service: the servers to try, their weights, the
    /// binding timeouts and whether the session is reliable.
    /// </summary>
    public interface IWCFConfiguration
    {
        /// <summary>Addresses of the servers that host the service.</summary>
        IEnumerable<string> ServerList { get; }

        /// <summary>One weight per server; empty or null gives every server the same weight.</summary>
        IEnumerable<int> PriorityList { get; }

        /// <summary>Send timeout of a call.</summary>
        TimeSpan Timeout { get; }

        /// <summary>Receive timeout: how long a session may stay idle.</summary>
        TimeSpan RecieveTime { get; }

        TimeSpan OpenTimeout { get; }

        TimeSpan CloseTimeout { get; }

        bool ReliableSession { get; }
    }
}
