/*
 * Describes one employee of a company, with two separate integer ids, name and email, a Graph id,
 * and active and blacklisted flags.
 */
using System;

namespace TeamsPresence.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public bool IsActive { get; set; }
        public string GraphId { get; set; }
        /// <summary>
        /// Null when no close date is set.
        /// </summary>
        public DateTime? Closed { get; set; }
        public bool Blacklisted { get; set; }
    }
}
