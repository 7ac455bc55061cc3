/*
 * Carries one company location with its name and company id.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class CompanyLocationDTO
    {
        public int Id { get; set; }

        public int LocationId { get; set; }

        public int Company { get; set; }

        public string Location { get; set; }

        /// <summary>
        /// ParentId is the only nullable field, so a location can be sent without one.
        /// </summary>
        public int? ParentId { get; set; }
    }
}
