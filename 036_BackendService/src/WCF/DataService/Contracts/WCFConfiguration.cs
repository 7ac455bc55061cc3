using System;
using System.Collections.Generic;

namespace BackendService.WCF.DataService.Contracts
{
    /// <summary>
    /// Configuration of a service hosted at a single address, with the binding defaults the WCF
    /// clients use: 60 s to send, open and close, 10 min idle, reliable session on.
    /// </summary>
    public class WCFConfiguration : IWCFConfiguration
    {
        public WCFConfiguration(string address)
        {
            ServerList = new[] { address };
            PriorityList = new int[0];
        }

        public IEnumerable<string> ServerList { get; }

        public IEnumerable<int> PriorityList { get; }

        public TimeSpan Timeout { get; } = TimeSpan.FromSeconds(60);

        public TimeSpan RecieveTime { get; } = TimeSpan.FromMinutes(10);

        public TimeSpan OpenTimeout { get; } = TimeSpan.FromSeconds(60);

        public TimeSpan CloseTimeout { get; } = TimeSpan.FromSeconds(60);

        public bool ReliableSession { get; } = true;
    }
}
