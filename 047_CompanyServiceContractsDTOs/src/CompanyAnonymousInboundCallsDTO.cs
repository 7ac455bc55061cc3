/*
 * Holds a company's anonymous-inbound-calls flag with audit fields and no behavior. Company is the
 * company's integer id, not a nested object.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyAnonymousInboundCallsDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public bool AnonymousInboundCalls { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
