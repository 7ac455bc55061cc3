/*
 * Holds two property-only data classes, an employee record and an event record with execution and
 * last-edit stamps; neither has logic or refers to the other.
 */
using System;

namespace jalvano
{
    class EmployeeInformation
    {
        public int EmployeeId { get; set; }
        public string Username { get; set; }
        public string WLName { get; set; }
        public string AccessLevel { get; set; }
        /// <summary>
        /// Nullable, so a record may have no Closed value; check HasValue before reading it.
        /// </summary>
        public DateTime? Closed { get; set; }
    }

    class EmployeeEvent
    {
        public int Id { get; set; }
        public DateTime Execution { get; set; }
        public bool RemoveWLUsers { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
