/*
 * Stores a text reason for voiding the contract given by ContractId, along with who recorded it
 * and when.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class OfferContractVoidDTO
    {
        public int ContractId { get; set; }
        public string Reason { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
