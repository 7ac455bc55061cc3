/*
 * Describes a whitelabel reseller under a WLOperatorId, with its name, contact details, ClientId
 * and audit fields.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class WhitelabelResellerDTO
    {
        public int WLOperatorId { get; set; }
        /// <summary>
        /// A string id, kept apart from the numeric WLOperatorId.
        /// </summary>
        public string ResellerId { get; set; }
        public string Name { get; set; }
        public string Mail { get; set; }
        public string Website { get; set; }
        public string PhoneNumber { get; set; }
        public string ClientId { get; set; }
        /// <summary>
        /// Null unless a tombstone time has been set.
        /// </summary>
        public DateTime? TombStone { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
