/*
 * Holds a white-label operator's integer quota with creation and last-edit users and timestamps.
 * Unlike CompanyQuotaDTO, LastEditUser has no default.
 */
using System;

namespace SMSGateway.Contracts.DTOs
{
    public class WhitelabelQuotaDTO
    {
        public int WLOperatorId { get; set; }
        public int Quota { get; set; }
        public string CreatedUser { get; set; }
        public DateTime Created { get; set; }
        public string LastEditUser { get; set; }
        public DateTime LastEdit { get; set; }
    }
}
