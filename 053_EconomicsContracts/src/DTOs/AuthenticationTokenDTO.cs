/*
 * Carries an access token with the employee, company, WLOperatorId and user name it belongs to,
 * plus its creation and expiry times; both times are non-nullable, so unset values read as
 * DateTime.MinValue.
 */
using System;

namespace Economics.Contracts.DTOs
{
    public class AuthenticationTokenDTO
    {
        public long Id { get; set; }

        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
        public string UserName { get; set; }

        public string AccessToken { get; set; }
        public DateTime Expire { get; set; }
        public DateTime Created { get; set; }

}
}
