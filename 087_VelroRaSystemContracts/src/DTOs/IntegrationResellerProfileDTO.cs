namespace VelroRaSystem.Contracts.DTOs
{
    /// <summary>
    /// The reseller's profile as the integration holds it.
    /// </summary>
    public class IntegrationResellerProfileDTO
    {
        public string Name { get; set; }
        public string Mail { get; set; }
        public string Website { get; set; }
        public string Phone { get; set; }
    }
}
