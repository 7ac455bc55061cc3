/*
 * Access entry linking an employee to a company; only Id and Company are non-nullable.
 */
namespace ExtensionStatusService.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int? EmployeeCompanyId { get; set; }
        public int? EmployeeId { get; set; }
        /// <summary>
        /// Null here is a separate state from false.
        /// </summary>
        public bool? HasNoAccess { get; set; }
    }
}
