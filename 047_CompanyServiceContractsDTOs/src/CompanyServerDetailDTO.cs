/*
 * Minimal view of a company's server assignment, active flag and last config change.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyServerDetailDTO
    {
        public int CompanyId { get; set; }
        public int? ServerId { get; set; }
        public bool IsActive { get; set; }
        public DateTime? LastConfigChange { get; set; }
    }
}
