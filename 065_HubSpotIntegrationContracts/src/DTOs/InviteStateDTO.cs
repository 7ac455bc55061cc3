/*
 * Records one invitation of a company to an app: a state string, an invite URL, creation audit and
 * an optional acceptance time.
 */
using System;

namespace HubSpotIntegration.Contracts.DTOs
{
    public class InviteStateDTO
    {
        public int Id { get; set; }
        public int AppId { get; set; }
        public int CompanyId { get; set; }
        public string State { get; set; }
        public string InviteUrl { get; set; }
        /// <summary>
        /// Nullable, so an invite without an acceptance time stays null.
        /// </summary>
        public DateTime? Accepted { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
