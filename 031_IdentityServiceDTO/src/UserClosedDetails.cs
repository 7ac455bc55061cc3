using System;

namespace IdentityService.DTO
{
    /// <summary>
    /// Employee to close together with the date of closing.
    /// </summary>
    public class UserClosedDetails
    {
        /// <summary>
        /// The employee id to close
        /// </summary>
        public int EmployeeID { get; set; }

        /// <summary>
        /// The closing date
        /// </summary>
        public DateTime ClosedDate { get; set; }
    }
}
