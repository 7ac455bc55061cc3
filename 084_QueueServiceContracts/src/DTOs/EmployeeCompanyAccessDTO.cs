/*
 * Plain data holder linking an employee to a company. Every field except Id and Company may be
 * null.
 */
namespace QueueService.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int? EmployeeCompanyId { get; set; }
        public int? EmployeeId { get; set; }
        /// <summary>
        /// Nullable, so null can be told apart from an explicit false.
        /// </summary>
        public bool? HasNoAccess { get; set; }

    }
}
