/*
 * Holds defaults per WLOperatorId: debitor groups, Gebyr product name and amount, currency,
 * payment term, and flags for avoiding e-invoice and for leasing cost price.
 */
namespace Economics.Contracts.DTOs
{
    public class WLDefaultEconomicDTO
    {
        public int WLOperatorId { get; set; }

        public int DebitorGroup { get; set; }

        public string GebyrProductName { get; set; }

        public int GebyrDebitorGroup { get; set; }

        public string Currency { get; set; }

        public string TermOfPayment { get; set; }

        public double GebyrAmount { get; set; }

        public bool AvoidEInvoice { get; set; }
        public bool LeasingUseCostPrice { get; set; }
    }
}
