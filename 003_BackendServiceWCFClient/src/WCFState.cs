using System;

namespace BackendService.WCF.Client
{
    /// <summary>
    /// Connection state of a WCF client.
    /// </summary>
    public enum WCFState
    {
        /// <summary>Not connected yet, or disposed.</summary>
        Disconnected,
        /// <summary>Opening a channel, trying the servers in their prioritized order.</summary>
        Connecting,
        /// <summary>A channel is open.</summary>
        Connected,
        /// <summary>The channel broke, or no server could be reached; the next call connects again.</summary>
        Faulted
    }

    /// <summary>Raised when a channel has been opened; gives the server address in use.</summary>
    public delegate void ConnectedEvent(string address);

    /// <summary>Raised when an open channel is closed or lost; gives the address it was open to.</summary>
    public delegate void DisconnectedEvent(string address);

    /// <summary>Raised when a channel breaks or no server can be reached; gives the cause.</summary>
    public delegate void FaultedEvent(Exception exception);
}
