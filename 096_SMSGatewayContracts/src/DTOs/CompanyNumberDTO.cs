/*
 * Pairs a number string with an optional employee ID, which is null when none is set.
 */
namespace SMSGateway.Contracts.DTOs
{
    public class CompanyNumberDTO
    {
        public string Number { get; set; }
        public int? EmployeeID { get; set; }
    }
}
