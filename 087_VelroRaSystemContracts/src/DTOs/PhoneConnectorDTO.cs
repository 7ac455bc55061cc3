using System;

namespace VelroRaSystem.Contracts.DTOs
{
    /// <summary>
    /// A phone connector and the client credentials it signs in with; WhitelabelSpecific names the one operator it belongs to, if any.
    /// </summary>
    public class PhoneConnectorDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public int? WhitelabelSpecific { get; set; }
        public string PlatformKey { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
