/*
 * Carries one logged action record: optional operator, company and employee ids, a user name, the
 * application, action and parameter strings, and a timestamp.
 */
using System;

namespace ExtensionStatusService.Contracts.DTOs
{
    public class AsteriskLogActionDTO
    {
        public int Id { get; set; }
        public int? WLOperatorId { get; set; }
        public int? CompanyId { get; set; }
        public int? EmployeeId { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Unlike the ids above, this one is not nullable, so it reads 0 when unset.
        /// </summary>
        public int AsteriskCompanyId { get; set; }
        public string Application { get; set; }
        public string Action { get; set; }
        public string Parameter { get; set; }
        public System.DateTime TimeStamp { get; set; }
    }
}
