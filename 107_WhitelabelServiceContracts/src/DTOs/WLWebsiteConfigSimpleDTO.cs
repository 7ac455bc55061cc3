/*
 * Minimal website reference: Id, operator and the two domain parts, without branding or audit
 * fields.
 */
namespace WhitelabelService.Contracts.DTOs
{
    public class WLWebsiteConfigSimpleDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Rootdomain { get; set; }
        public string Subdomain { get; set; }
    }
}
