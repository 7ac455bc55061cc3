/*
 * Declares plain data holders with public fields and no behavior. They cover per-extension channel
 * state, a flattened active-channel record, and argument objects for phone events such as ringing,
 * queue membership, pause, do-not-disturb, call forwarding, reachability and extension, DDI and
 * server info. None has constructors or validation, so every field keeps its default (null
 * strings, false, zero TimeSpan, DateTime.MinValue) until a caller sets it.
 */
using System;
using System.Collections.Generic;

namespace VirtualPBXNew
{
    public class ExtensionState
    {
        public string Extension;
        /// <summary>
        /// Items in this VB Collection are untyped objects indexed from 1 or by an optional string
        /// key, so a reader must cast each item; nothing here fixes which type is stored.
        /// </summary>
        public Microsoft.VisualBasic.Collection Channels;
    }

    public class ExtensionChannel
    {
        public TimeSpan Duration;
        public string CallerID;
        public string CallerIDName;
        public string State;
        public string Channel;
    }

    public class ActiveChannel
    {
        public string Extension;
        public string Channel;
        public string CallerID;
        public string CallerIDName;
        public DateTime Starttime;
        public TimeSpan Duration;
        public string Company;
        public string State;
        public string Destination;
        public string ConnectedTo;
    }

    public class RingingEventArgs
    {
        /// <summary>
        /// Like the other argument classes below, this one does not derive from System.EventArgs.
        /// </summary>
        public string Extension;
        public bool LampOn;
    }

    public class QueueMemberArgs
    {
        public string Queue;
        public string Extension;
        /// <summary>
        /// Penalty is kept as text; no numeric parsing or range check happens here.
        /// </summary>
        public string Penalty;
        public string AgentNo;
        public bool Paused;
    }

    public class PauseEventArgs
    {
        public string Extension;
        public bool isOn;
    }

    public class DndEventArgs
    {
        public string Extension;
        public string Reason;
        public bool isOn;
    }

    public class CfwdEventArgs
    {
        public string Extension;
        public string Number;
        public bool isOn;
    }

    public class SwitchEventArgs
    {
        public string Extension;
        public string Leg;
    }

    public class SwitchBoxEventArgs
    {
        public string Extension;
        public string State;
    }

    public class DualEventArgs
    {
        public string Extension;
        public string Number;
        public bool isOn;
    }

    public class ReachableEventArgs
    {
        public string Extension;
        public string State;
        public bool isOn;
    }

    public class ExtensionInfoEventArgs
    {
        public string Extension;
        public string ExtIPaddress;
        public string IntIPaddress;
        public string UserAgent;
        public string CodecOrder;
        public string State;
    }

    public class DdiInfoEventArgs
    {
        public string Username;
        public string Host;
        public string Refresh;
        public string State;
    }

    public class ServerInfoEventArgs
    {
        public string AsteriskVersion;
        public string Host;
        public string Refresh;
        public string State;
    }




}
