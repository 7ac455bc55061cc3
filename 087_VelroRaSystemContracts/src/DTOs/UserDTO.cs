/*
 * Carries a user's identity, names, email and audit fields for one EmployeeId within a company and
 * a WLOperatorId.
 */
using System;

namespace VelroRaSystem.Contracts.DTOs
{
    public class UserDTO
    {
        public int EmployeeId { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public string UserId { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Only a flag; no password value is carried in this DTO.
        /// </summary>
        public bool HasPassword { get; set; }
        public DateTime? Closed { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
