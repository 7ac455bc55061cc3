/*
 * Records a state string for a company and tenant, with its creation time and user; the string is
 * unrelated to the State enum.
 */
using System;

namespace TeamsPresence.Contracts.DTOs
{
    public class GraphStateDTO
    {
        public int Id { get; set; }
        public string State { get; set; }
        public int CompanyId { get; set; }
        public string TenantId { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
