/*
 * Describes one end of a call. EmployeeId stays null when no employee is set, and InCompany
 * defaults to false.
 */
namespace Statistics.Contracts.DTOs
{
    public class CallNumberDTO
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public int? EmployeeId { get; set; }
        public bool InCompany { get; set; }
    }
}
