/*
 * Stores a company's tenant login: refresh token, scope, redirect URL, the AdminGranted flag and
 * creation time.
 */
using System;

namespace TeamsPresence.Contracts.DTOs
{
    public class GraphUserLoginDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string TenantId { get; set; }
        public string RefreshToken { get; set; }
        public string Scope { get; set; }
        public string RedirectUrl { get; set; }
        public bool AdminGranted { get; set; }
        public DateTime Created { get; set; }
    }
}
