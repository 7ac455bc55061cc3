/*
 * A data carrier for one employee's access entry within a company.
 */
namespace OCHService.Contracts.DTOs
{
    using System;
    
    public partial class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int EmployeeCompanyAccessId { get; set; }
        public int Company { get; set; }
        public Nullable<int> EmployeeCompanyId { get; set; }
        public Nullable<int> EmployeeId { get; set; }
        /// <summary>
        /// All three states are possible here, so unset (null) must be handled apart from false.
        /// </summary>
        public Nullable<bool> HasNoAccess { get; set; }
    }
}
