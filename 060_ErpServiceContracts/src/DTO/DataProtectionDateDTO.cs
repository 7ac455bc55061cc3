/*
 * Pairs a company ID with a single non-nullable data protection date.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class DataProtectionDateDTO
    {
        public int CompanyId { get; set; }

        public DateTime DataProtectionDate { get; set; }
    }
}
