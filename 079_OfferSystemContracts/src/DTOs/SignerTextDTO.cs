/*
 * Holds one text per SignerType under a WLOperatorId, with a nullable TombStone and audit fields.
 */
using OfferSystem.Contracts.Enums;
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class SignerTextDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        /// <summary>
        /// An unset SignerType holds 0, which is neither CUSTOMER nor WHITELABEL.
        /// </summary>
        public SignerType SignerType { get; set; }
        public string Text { get; set; }
        public DateTime? TombStone { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
