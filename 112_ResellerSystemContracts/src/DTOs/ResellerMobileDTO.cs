/*
 * Describes one reseller mobile line: SIM numbers, owning operator and company, optional employee,
 * closure date, and audit fields for creation and last edit.
 */
using System;
using ResellerSystem.Contracts.Enums;

namespace ResellerSystem.Contracts.DTOs
{
    public class ResellerMobileDTO
    {
        public Int32 Id { get; set; }
        public Int32 WLOperatorId { get; set; }
        public Int32 CompanyId { get; set; }
        public ResellerType ResellerType { get; set; }
        /// <summary>
        /// ErrorCode defines length and digits-only codes for Msisdn and ICC, but this type
        /// enforces neither.
        /// </summary>
        public String Msisdn { get; set; }
        public String ICC { get; set; }
        public String Description { get; set; }
        /// <summary>
        /// Nullable, so a mobile may have no employee.
        /// </summary>
        public Int32? EmployeeId { get; set; }
        public DateTime? Closed { get; set; }
        public DateTime Created { get; set; }
        public String CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public String LastEditUser { get; set; }
    }
}
