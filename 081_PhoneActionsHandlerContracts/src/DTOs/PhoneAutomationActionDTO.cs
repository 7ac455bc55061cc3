/*
 * Holds one step of a phone automation, linked to its parent through PhoneAutomationId, with
 * stamps for creation and last edit.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    using Enums;
    using System;

    public class PhoneAutomationActionDTO
    {
        public int Id { get; set; }
        public int PhoneAutomationId { get; set; }
        public ActionType ActionType { get; set; }
        /// <summary>
        /// Kept as plain text whatever the ActionType beside it.
        /// </summary>
        public string Value { get; set; }

        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }   
    }
}
