namespace IdentityService.DTO
{
    /// <summary>
    /// An employee together with the company it belongs to.
    /// </summary>
    public class EmployeeWithCompanyDTO
    {
        public EmployeeDTO Employee { get; set; }
        public CompanyDTO Company { get; set; }
    }
}
