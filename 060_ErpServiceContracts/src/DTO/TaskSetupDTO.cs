/*
 * Holds task settings for one EmployeeID: an optional task group, NoTaskEmail and GroupEmployee as
 * bool?, a SenderForTask string and an AutoCloseOnSave flag.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class TaskSetupDTO
    {
        public int ID { get; set; }
        public int EmployeeID { get; set; }
        public int? TaskGroupID { get; set; }
        public Nullable<bool> NoTaskEmail { get; set; }
        public string SenderForTask { get; set; }
        public bool AutoCloseOnSave { get; set; }
        public Nullable<bool> GroupEmployee { get; set; }
    }
}
