/*
 * Carries a contract's title, the name of its presentation file, and its list of signers.
 */
using OfferSystem.Presentations;
using System.Collections.Generic;

namespace OfferSystem.Models
{
    public class CreateContract
    {
        public string Title { get; set; }
        public string FilePresentationName { get; set; }
        public List<ContractSigner> Signers { get; set; }
    }
}
