/*
 * Payload for DualCall being switched on: the extension, its DualNumber, and the time it changed.
 */
using System;

namespace PhoneStateAsteriskService.Contracts.Events
{
    public class DualCallOnEvent : AsteriskBaseEvent
    {
        public string Extension { get; set; }
        public string DualNumber { get; set; }
        public DateTime Changed { get; set; }
    }
}
