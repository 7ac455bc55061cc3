/*
 * Holds a named email recipient scoped by WLOperatorId, along with audit fields for creation and
 * last edit.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class ContractRecipientDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// TombStone is nullable and stays null when unset. Created and LastEdit fall back to
        /// DateTime.MinValue when they are not assigned.
        /// </summary>
        public DateTime? TombStone { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
