/*
 * Snapshot of one extension's peer: network address and port, phone type, firmware, connection
 * state, status, codec and caller id, with the time of the change.
 */
using System;
using PhoneStateAsteriskService.Contracts.Events.Enums;

namespace PhoneStateAsteriskService.Contracts.Events
{
    public class PeerStateEvent : AsteriskBaseEvent
    {
        public string Extension { get; set; }
        public string IpAddress { get; set; }
        public int IpPort { get; set; }
        public string PhoneType { get; set; }
        public string Firmware { get; set; }
        /// <summary>
        /// Left unset, this reads as NotConnected, the PeerState value 0.
        /// </summary>
        public PeerState State { get; set; }
        /// <summary>
        /// Kept as free text rather than as the PeerStatus enum.
        /// </summary>
        public string Status { get; set; }
        public string Codec { get; set; }
        public string CallerId { get; set; }
        public DateTime Changed { get; set; }
    }
}
