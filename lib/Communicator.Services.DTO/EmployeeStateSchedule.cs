using System;
using System.Collections.Generic;

namespace Communicator.Services.DTO
{
    /// <summary>
    /// A planned employee state with the phone actions run at its start and end. Times are UTC.
    /// </summary>
    public class EmployeeStateSchedule
    {
        public int EmployeeID { get; set; }

        public int CompanyID { get; set; }

        public DateTime? PlannedStartTime { get; set; }

        public DateTime? PlannedEndTime { get; set; }

        public DateTime? NextStartUTC { get; set; }

        public StateEndStrategy EndStrategy { get; set; }

        /// <summary>
        /// The state the employee gets when the schedule ends (an EmployeeStateType value).
        /// </summary>
        public int EndStateID { get; set; }

        public bool ForceStateChangeOnEnd { get; set; }

        public bool OverrulePriority { get; set; }

        public List<EmployeeStateScheduleAction> Actions { get; set; } = new List<EmployeeStateScheduleAction>();
    }
}
