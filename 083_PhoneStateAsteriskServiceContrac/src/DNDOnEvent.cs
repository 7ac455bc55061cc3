/*
 * Payload for DND being switched on: the extension and the time it changed.
 */
using System;

namespace PhoneStateAsteriskService.Contracts.Events
{
    public class DNDOnEvent : AsteriskBaseEvent
    {
        public string Extension { get; set; }
        public DateTime Changed { get; set; }
    }
}
