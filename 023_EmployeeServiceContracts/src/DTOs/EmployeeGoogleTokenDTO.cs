/*
 * Stores one employee's refresh token and email for a company, plus an optional state.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeGoogleTokenDTO
    {
        public int Id { get; set; }

        public int EmployeeId { get; set; }

        public int CompanyId { get; set; }

        public string RefreshToken { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// State is a nullable int, so an entry can be sent with no state.
        /// </summary>
        public int? State { get; set; }
    }
}
