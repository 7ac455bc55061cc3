using System;

namespace IdentityService.DTO
{
    /// <summary>
    /// Reset of several employees on one date using one given document template.
    /// </summary>
    public class UserResetWithScheduleAndTemplate
    {
        /// <summary>
        /// All Employee IDs which are scheduled for reset
        /// </summary>
        public int[] EmployeeIDs { get; set; }
        /// <summary>
        /// The Date on which the selected Employees should get resettet
        /// </summary>
        public DateTime ScheduledDate { get; set; }

        public DocumentTemplate DocumentTemplate { get; set; }
    }
}
