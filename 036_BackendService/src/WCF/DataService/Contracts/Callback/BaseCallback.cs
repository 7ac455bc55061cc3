using System;

namespace BackendService.WCF.DataService.Contracts.Callback
{
    /// <summary>
    /// Base for callback instances. The client factory sets ResetHeartbeatAction; a callback that
    /// receives a call from the service can invoke it, since the session has just shown it is
    /// alive, and the next heartbeat ping is put off.
    /// </summary>
    public abstract class BaseCallback : ICallback
    {
        public Action ResetHeartbeatAction { get; set; }
    }
}
