/*
 * Payload for the Cfwd on change: the extension, the ForwardNumber it now uses, and when it
 * changed.
 */
using EventService.Events;
using System;

namespace PhoneStateAsteriskService.Contracts.Events
{
    public class CfwdOnEvent : AsteriskBaseEvent
    {
        public string Extension { get; set; }
        public string ForwardNumber { get; set; }
        public DateTime Changed { get; set; }
    }
}
