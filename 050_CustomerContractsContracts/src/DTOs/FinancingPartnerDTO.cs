/*
 * Carries a financing partner with its operator id, optional closing date, audit fields and a
 * decimal FinacingRate; FinancingPartnerSimpleDTO leaves out the audit and rate fields.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class FinancingPartnerDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public DateTime? Closed { get; set; }

        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public decimal FinacingRate { get; set; }
    }
}
