using System;

namespace IdentityWPF.DTO
{
    /// <summary>
    /// One scheduled password reset of an employee, as the identity service returns it. Name is
    /// not sent by the service; the reset list fills it in from the company's employees.
    /// </summary>
    public class PasswordResetSchedule
    {
        public int Id { get; set; }

        public int EmployeeID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The date the reset is to be processed (the ScheduledDate a reset is scheduled with).
        /// </summary>
        public DateTime ScheduledDate { get; set; }
    }
}
