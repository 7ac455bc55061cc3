/*
 * Has the same shape as CompanyNumberDTO: a number with an optional employee ID.
 */
namespace SMSGateway.Contracts.DTOs
{
    public class EmployeeNumbersDTO
    {
        public string Number { get; set; }
        public int? EmployeeID { get; set; }
    }
}
