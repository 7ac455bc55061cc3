/*
 * Describes a company's connected hub: portal number, domain, redirect URI and refresh token, with
 * a creation time.
 */
using System;

namespace HubSpotIntegration.Contracts.DTOs
{
    public class CustomerHubDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int PortalId { get; set; }
        public string Domain { get; set; }
        public string RedirectUri { get; set; }
        public string RefreshToken { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// A null Deleted means no deletion time is recorded.
        /// </summary>
        public DateTime? Deleted { get; set; }
    }
}
