/*
 * Data-only record holding an id, an integer Company, two nullable ids and a nullable HasNoAccess
 * flag, with no behaviour of its own.
 */
namespace Butterfly.Contracts.DTOs
{
    public class EmployeeCompanyDTO
    {

        public int Id { get; set; }

        /// <summary>
        /// Company holds an integer id, not a nested CompanyDTO.
        /// </summary>
        public int Company { get; set; }

        public int? EmployeeCompanyId { get; set; }

        public int? EmployeeId { get; set; }

        public bool? HasNoAccess { get; set; }
    }
}
