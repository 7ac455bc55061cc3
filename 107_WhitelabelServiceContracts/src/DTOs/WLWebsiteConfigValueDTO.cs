namespace WhitelabelService.Contracts.DTOs
{
    /// <summary>
    /// One named value of a website config, as the whitelabel service sends and receives it.
    /// </summary>
    public class WLWebsiteConfigValueDTO
    {
        public int Id { get; set; }
        public int WLWebsiteConfigId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
