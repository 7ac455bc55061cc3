/*
 * Carries one logged phone action: the automation, employee and company involved, the extension,
 * the kind of action and when it was created.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    using Enums;
    using System;

    public class ActionLogDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public int PhoneAutomationId { get; set; }
        public string UniqueId { get; set; }
        /// <summary>
        /// Held as a decimal, as in the automation-extension and SIP records, while MobileDTO uses
        /// int.
        /// </summary>
        public decimal Extension { get; set; }
        public ActionType ActionType { get; set; }
        public DateTime Created { get; set; }
    }
}
