/*
 * Gathers the input for creating a contract on an offer: the operator, company and offer ids, a
 * title, a file presentation name and the signers. Signers stays null until it is set.
 */
using System.Collections.Generic;

namespace OfferSystem.Contracts.DTOs
{
    public class CreateOfferContractDTO
    {
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public int OfferId { get; set; }
        public string Title { get; set; }
        public string FilePresentationName { get; set; }
        public List<SignerDTO> Signers { get; set; }
    }
}
