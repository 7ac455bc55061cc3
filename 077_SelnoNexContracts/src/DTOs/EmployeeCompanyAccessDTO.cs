/*
 * Plain data holder pairing a company id with an optional employee id and an access flag.
 */
using System.Dynamic;

namespace SelnoNex.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int? EmployeeId { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays distinct from false.
        /// </summary>
        public bool? HasNoAccess { get; set; }
    }
}
