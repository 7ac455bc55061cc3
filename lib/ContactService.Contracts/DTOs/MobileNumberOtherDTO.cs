using System;

namespace ContactService.Contracts.DTOs
{
    /// <summary>
    /// A phone number of a company that is not one of its mobile subscriptions; it may be linked
    /// to an employee.
    /// </summary>
    public class MobileNumberOtherDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public string Name { get; set; }
        public string MSISDN { get; set; }
        public string Operator { get; set; }
        public string EmailAddress { get; set; }
        public string MobileStatus { get; set; }
        public DateTime? Closed { get; set; }
        public bool IsMobile { get; set; }
    }
}
