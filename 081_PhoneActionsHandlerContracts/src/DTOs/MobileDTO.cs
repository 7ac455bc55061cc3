/*
 * Describes one mobile number held by a company, with its extension and an optional employee.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    using System;

    public class MobileDTO
    {
        public int Id { get; set; }
        public int MobileId { get; set; }
        public int CompanyId { get; set; }
        public int Extension { get; set; }                    
        public string MobileNumber { get; set; }            
        /// <summary>
        /// Nullable, so a mobile can exist without an employee.
        /// </summary>
        public int? EmployeeId { get; set; }                 
        /// <summary>
        /// Null when no close date is set.
        /// </summary>
        public DateTime? CloseDate { get; set; }              
    }
}
