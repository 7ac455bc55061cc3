/*
 * Tracks one recipient of an offer contract. It holds the recipient's name and email, their own
 * EnvelopeStatus, optional sent, delivered and signed times, and a RoutingOrder number.
 */
using OfferSystem.Contracts.Enums;
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class OfferContractRecipientDTO
    {
        public int Id { get; set; }
        public int ContractId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public EnvelopeStatus Status { get; set; }
        /// <summary>
        /// Each of these three timestamps is nullable, so an unset one reads as null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? Sent { get; set; }
        public DateTime? Delivered { get; set; }
        public DateTime? Signed { get; set; }
        public int RoutingOrder { get; set; }
    }
}
