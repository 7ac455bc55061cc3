/*
 * Payload for NoCall being switched off: the extension and the time it changed.
 */
using System;

namespace PhoneStateAsteriskService.Contracts.Events
{
    public class NoCallOffEvent : AsteriskBaseEvent
    {
        public string Extension { get; set; }
        public DateTime Changed { get; set; }
    }
}
