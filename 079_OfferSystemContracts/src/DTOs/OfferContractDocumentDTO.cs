using System;

namespace OfferSystem.Contracts.DTOs
{
    /// <summary>
    /// Signed document stored for an offer contract; ContractId is the numeric contract Id.
    /// </summary>
    public class OfferContractDocumentDTO
    {
        public int Id { get; set; }
        public int ContractId { get; set; }
        public int FileId { get; set; }
        public string FileName { get; set; }
        public DateTime Created { get; set; }
    }
}
