/*
 * Describes one contract attached to an offer in a single object. It holds the offer, order and
 * company ids, an EnvelopeStatus and audit fields, plus the nested recipients, document and void
 * reason.
 */
using OfferSystem.Contracts.Enums;
using System;
using System.Collections.Generic;

namespace OfferSystem.Contracts.DTOs
{
    public class OfferContractDTO
    {
        public int Id { get; set; }
        public int OfferId { get; set; }
        public int OrderId { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// This contract id is held as text, separate from the int Id.
        /// </summary>
        public string ContractId { get; set; }        
        /// <summary>
        /// Status defaults to EnvelopeStatus.UNKNOWN (0) when it is never assigned.
        /// </summary>
        public EnvelopeStatus Status { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        /// <summary>
        /// Recipients, Document and VoidReason are all null unless they are filled, so a reader
        /// must check each one before use.
        /// </summary>
        public List<OfferContractRecipientDTO> Recipients { get; set; }
        public OfferContractDocumentDTO Document { get; set; }
        public OfferContractVoidDTO VoidReason { get; set; }
    }
}
