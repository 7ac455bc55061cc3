/*
 * Holds one mobile number with its identifier and an optional employee identifier.
 */
namespace GoogleIntegration.Contracts.DTOs
{
    public class MobileDTO
    {
        public int Id { get; set; }

        public string MobileNumber { get; set; }

        public int? EmployeeId { get; set; }
    }
}
