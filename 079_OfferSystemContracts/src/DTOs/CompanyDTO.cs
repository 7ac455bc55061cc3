/*
 * Carries one company's record as plain settable properties, with no logic of its own. It holds
 * identity and operator ids, a main address, contact and invoice details, and a separate set of
 * delivery address fields.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class CompanyDTO
    {
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string PostalCode { get; set; }
        public string DistrictName { get; set; }
        public string Country { get; set; }
        public string ContactPerson { get; set; }
        public string CVR { get; set; }
        public string CVRPNo { get; set; }
        public string EAN { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string InvoiceEmail { get; set; }
        /// <summary>
        /// Closed is nullable, so a company with no date here holds null. Every string property
        /// also stays null until it is assigned.
        /// </summary>
        public DateTime? Closed { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryPostalCode { get; set; }
        public string DeliveryCounty { get; set; }
        public string DeliveryCountry { get; set; }
        public string DeliveryAtt { get; set; }
        public string DeliveryEmail { get; set; }
    }
}
