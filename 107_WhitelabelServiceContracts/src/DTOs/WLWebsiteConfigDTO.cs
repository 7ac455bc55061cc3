/*
 * Full website configuration for one operator: domain parts, numeric site type, optional token,
 * button colors, three logo sizes and audit fields.
 */
using System;

namespace WhitelabelService.Contracts.DTOs
{
    public class WLWebsiteConfigDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Rootdomain { get; set; }
        public string Subdomain { get; set; }
        /// <summary>
        /// A plain int, not the SiteType enum, so it can hold values like 3 that have no named
        /// member.
        /// </summary>
        public int SiteType { get; set; }
        public Guid? SiteToken { get; set; }
        public string ClientSecret { get; set; }
        public byte[] LogoPng16 { get; set; }
        public byte[] LogoPng32 { get; set; }
        public byte[] LogoPng128 { get; set; }
        public string ButtonColor { get; set; }
        public string ButtonTextColor { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
