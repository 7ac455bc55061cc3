/*
 * Stores a company's integration settings: a web interface key and two groups of user, password
 * and remote-end strings for outside systems. CompanyId ties it to the owning company and to
 * CompanyDTO.Integration. OutSystemType is nullable, so a company can carry credentials with no
 * system type chosen.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyIntegrationDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string WebInterfaceKey { get; set; }
        public int? OutSystemType { get; set; }
        public string OutSystemUser { get; set; }
        public string OutSystemPass { get; set; }
        public string OutSystemRemoteEnd { get; set; }
        public string PlandentUser { get; set; }
        public string PlandentPassword { get; set; }
        public string PlandentRemoteEnd { get; set; }
        public string XmoSystem { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
