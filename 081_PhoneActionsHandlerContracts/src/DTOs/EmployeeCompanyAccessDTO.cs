/*
 * Links a company to an employee or employee company.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        /// <summary>
        /// The nullable fields may be left unset, and a null HasNoAccess differs from false.
        /// </summary>
        public int? EmployeeCompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public bool? HasNoAccess { get; set; }
    }
}
