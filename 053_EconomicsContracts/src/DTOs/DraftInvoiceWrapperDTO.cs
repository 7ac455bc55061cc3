/*
 * Wraps a single DraftInvoiceDTO under a DraftInvoice property, adding one level of nesting.
 */
namespace Economics.Contracts.DTOs
{
    public class DraftInvoiceWrapperDTO
    {
        public DraftInvoiceDTO DraftInvoice { get; set; }
    }
}
