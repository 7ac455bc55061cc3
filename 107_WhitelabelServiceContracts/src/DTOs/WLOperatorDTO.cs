/*
 * Operator record linked to a company by CompanyId, with a nullable Tombstone timestamp.
 */
using System;

namespace WhitelabelService.Contracts.DTOs
{
    public class WLOperatorDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public DateTime? Tombstone { get; set; }
    }
}
