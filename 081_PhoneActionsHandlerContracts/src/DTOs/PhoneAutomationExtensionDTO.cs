/*
 * Attaches one extension number to a phone automation through PhoneAutomationId, with stamps for
 * creation and last edit.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    using System;

    public class PhoneAutomationExtensionDTO 
    {
        public int Id { get; set; }
        public int PhoneAutomationId { get; set; }
        /// <summary>
        /// Stored as decimal, the same as ActionLogDTO and SIPExtensionDTO.
        /// </summary>
        public decimal Extension { get; set; }

        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }    
    }
}
