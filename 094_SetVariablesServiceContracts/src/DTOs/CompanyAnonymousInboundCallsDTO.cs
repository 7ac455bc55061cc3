/*
 * Holds one company's anonymous-inbound-calls flag, with who created it and when, and who last
 * edited it.
 */
using System;

namespace SetVariablesService.Contracts.DTOs
{
    public class CompanyAnonymousInboundCallsDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public bool AnonymousInboundCalls { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        /// <summary>
        /// LastEdit is nullable while Created is not, so a row can have no recorded edit.
        /// </summary>
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
