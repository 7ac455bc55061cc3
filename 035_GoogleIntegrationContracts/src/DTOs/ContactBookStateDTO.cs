/*
 * Reports one employee's email and whether a token is set for them.
 */
namespace GoogleIntegration.Contracts.DTOs
{
    public class ContactBookStateDTO
    {
        public int EmployeeId { get; set; }
        public string Email { get; set; }

        public bool TokenSet { get; set; }
    }
}
