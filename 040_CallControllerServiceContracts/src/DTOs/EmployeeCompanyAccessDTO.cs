/*
 * Links a company to an optional employee and employee company, with an optional access flag.
 */
namespace CallControllerService.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int? EmployeeCompanyId { get; set; }
        public int? EmployeeId { get; set; }
        /// <summary>
        /// Nullable, so an unset value is kept apart from an explicit false.
        /// </summary>
        public bool? HasNoAccess { get; set; }
    }
}
