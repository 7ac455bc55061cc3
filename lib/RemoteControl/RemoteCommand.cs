using System;

namespace RemoteControl
{
    /// <summary>
    /// One request: what to open and its ID. Serializable, as it crosses the remoting channel.
    /// </summary>
    [Serializable]
    public class RemoteCommand
    {
        public RemoteCommandType Type { get; set; }

        public int Value { get; set; }
    }

    public enum RemoteCommandType
    {
        Task,
        Order,
        Lead
    }
}
