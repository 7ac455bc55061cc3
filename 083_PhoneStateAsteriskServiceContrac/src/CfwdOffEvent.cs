/*
 * Payload for the Cfwd off change: the extension affected and when it changed.
 */
using EventService.Events;
using System;

namespace PhoneStateAsteriskService.Contracts.Events
{
    public class CfwdOffEvent : AsteriskBaseEvent
    {
        public string Extension { get; set; }
        public DateTime Changed { get; set; }
    }
}
