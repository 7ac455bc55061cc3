/*
 * Carries one contact: its company, an external id as text, phone and mobile numbers, a profile
 * URL and created and updated times.
 */
using System;

namespace HubSpotIntegration.Contracts.DTOs
{
    public class ContactDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string ExternalId { get; set; }
        public string PhoneNumber { get; set; }
        public string MobileNumber { get; set; }
        public string ProfileUrl { get; set; }
        /// <summary>
        /// These times are non-nullable, so unset values read as DateTime.MinValue.
        /// </summary>
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
    }
}
