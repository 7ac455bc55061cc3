using System.ComponentModel;

namespace IdentityWPF.Presentations
{
    /// <summary>
    /// Read-only grid row: an active employee without an identity account and its company,
    /// flattened from EmployeeWithCompanyDTO (Employee.ID to EmployeeID and so on).
    /// </summary>
    public class EmployeeWithCompany
    {
        [DisplayName("Employee ID")]
        public int EmployeeID { get; set; }

        [DisplayName("Employee")]
        public string EmployeeName { get; set; }

        [DisplayName("Login")]
        public string EmployeeLogin { get; set; }

        [DisplayName("Company ID")]
        public int CompanyID { get; set; }

        [DisplayName("Company")]
        public string CompanyName { get; set; }
    }
}
