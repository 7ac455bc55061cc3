/*
 * Holds a SIP extension state for an operator, with a NoInvoice flag.
 */
namespace ContractRating.Contracts.DTOs
{
    public class SipExtensionStateDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public bool NoInvoice { get; set; }
    }
}
