/*
 * Carries only a financing partner's id, operator id, name and optional closing date.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class FinancingPartnerSimpleDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public DateTime? Closed { get; set; }
    }
}
