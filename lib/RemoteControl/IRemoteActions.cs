using System.Collections.Generic;

namespace RemoteControl
{
    /// <summary>
    /// The remoting service the running program offers (RadMain registers jalvano.RemoteActions
    /// under it), through which another process asks it to open tasks, orders and leads.
    /// </summary>
    public interface IRemoteActions
    {
        void HandleRequests(IEnumerable<RemoteCommand> commands);
    }
}
