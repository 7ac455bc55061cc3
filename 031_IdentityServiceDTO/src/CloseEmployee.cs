/*
 * Request data naming an employee by ID, the date it is closed on and who closed it.
 */
using System;

namespace IdentityService.DTO
{
    public class CloseEmployee
    {
        public int EmployeeId { get; set; }
        public DateTime CloseDate { get; set; }
        public string ClosedBy { get; set; }

        public CloseEmployee(int employeeId, DateTime closeDate, string closedBy)
        {
            EmployeeId = employeeId;
            CloseDate = closeDate;
            ClosedBy = closedBy;
        }

        /// <summary>
        /// Leaves all three properties at their defaults (0, DateTime.MinValue, null), giving
        /// deserializers that need a no-argument constructor something to call.
        /// </summary>
        public CloseEmployee()
        {
        }
    }
}
