/*
 * Plain data carrier for one SIP peer's company, extension, network endpoint, device details,
 * state and last change time, with no behavior of its own.
 */
using ExtensionStatusService.Contracts.Enums;
using System;

namespace ExtensionStatusService.Contracts.DTOs
{
    public class PeerStatusDTO
    {
        public int CompanyId { get; set; }
        public string Extension { get; set; }
        public string IpAddress { get; set; }
        public int IpPort { get; set; }

        /// <summary>
        /// SIP Peer/Phone Model
        /// </summary>
        public string PhoneType { get; set; }
        public string Firmware { get; set; }
        /// <summary>
        /// Typed state kept beside the free-text Status string; nothing here keeps the two in
        /// agreement.
        /// </summary>
        public PeerState State { get; set; }
        public string Status { get; set; }
        public string Codec { get; set; }
        public string CallerId { get; set; }
        public DateTime Changed { get; set; }
    }
}
