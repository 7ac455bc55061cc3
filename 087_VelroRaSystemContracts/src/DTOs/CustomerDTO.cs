using System;

namespace VelroRaSystem.Contracts.DTOs
{
    /// <summary>
    /// A company registered as a customer of the integration, keyed by operator and company id; Closed is set once it is closed.
    /// </summary>
    public class CustomerDTO
    {
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string WebhookUrl { get; set; }
        public DateTime? Closed { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
