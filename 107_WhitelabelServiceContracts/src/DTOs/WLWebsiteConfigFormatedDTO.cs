/*
 * Flattened website view for consumers: keeps domains, operator and logos, adds CompanyId, a
 * support email and identity URL, and puts further settings in a string-to-string Values map.
 */
using System.Collections.Generic;

namespace WhitelabelService.Contracts.DTOs
{
    public class WLWebsiteConfigFormatedDTO
    {
        public int WebsiteId { get; set; }
        public string RootDomain { get; set; }
        public string SubDomain { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public string SupportEmail { get; set; }
        public string IdentityUrl { get; set; }
        public byte[] LogoPng16 { get; set; }
        public byte[] LogoPng32 { get; set; }
        public byte[] LogoPng128 { get; set; }
        /// <summary>
        /// Has no initializer, so it is null unless assigned.
        /// </summary>
        public Dictionary<string, string> Values { get; set; }
    }
}
