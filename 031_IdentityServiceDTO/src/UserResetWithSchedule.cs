using System;

namespace IdentityService.DTO
{
    /// <summary>
    /// Reset of several employees on one date; UseNewUserTemplate selects the template sent to new
    /// employees.
    /// </summary>
    public class UserResetWithSchedule
    {
        /// <summary>
        /// All Employee IDs which are scheduled for reset
        /// </summary>
        public int[] EmployeeIDs { get; set; }
        /// <summary>
        /// The Date on which the selected Employees should get resettet
        /// </summary>
        public DateTime ScheduledDate { get; set; }
        public bool UseNewUserTemplate { get; set; }
    }
}
