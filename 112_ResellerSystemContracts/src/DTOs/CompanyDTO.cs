/*
 * Carries a company identifier paired with its WLOperatorId, with no behaviour.
 */
using System;

namespace ResellerSystem.Contracts.DTOs
{
    public class CompanyDTO
    {
        public Int32 CompanyId { get; set; }

        public Int32 WLOperatorId { get; set; }
    }
}
