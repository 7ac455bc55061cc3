/*
 * Carries a company's delivery address, attention line and delivery email, plus audit fields.
 * CompanyId links it to the owning company, matching the Delivery property on CompanyDTO. All
 * address parts are free strings, and nothing here validates them.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyDeliveryDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryPostalCode { get; set; }
        public string DeliveryCounty { get; set; }
        public string DeliveryCountry { get; set; }
        public string DeliveryAtt { get; set; }
        public string DeliveryEmail { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
