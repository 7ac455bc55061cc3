/*
 * Stored event for one employee: its type, when it is due, a Handled flag and a Tries count, plus
 * the RemoveWLUsers flag and audit fields.
 */
using System;

namespace IdentityService.DTO
{
    public class EventDTO
    {
        public int Id { get; set; }

        public Enums.EventType Type { get; set; }

        public int EmployeeId { get; set; }

        public DateTime Execution { get; set; }

        public bool Handled { get; set; }

        /// <summary>
        /// Only a stored counter; nothing in this type increments or caps it.
        /// </summary>
        public int Tries { get; set; }

        public bool RemoveWLUsers { get; set; }

        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime LastEdit { get; set; }

        public string LastEditUser { get; set; }
    }
}
