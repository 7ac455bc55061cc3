/*
 * Logs one presence reading for an employee on a platform, with activity and availability held as
 * plain ints, not enums.
 */
using System;
using TeamsPresence.Contracts.Enums;

namespace TeamsPresence.Contracts.DTOs
{
    public class PresenceLogDTO
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Defaults to 0, which is neither TEAMS nor PBX, unless set.
        /// </summary>
        public Platform Platform { get; set; }
        public int Activity { get; set; }
        public int Availability { get; set; }
        public DateTime Created { get; set; }

        public virtual EmployeeDTO Employee { get; set; }
    }
}
