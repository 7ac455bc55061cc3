/*
 * Holds a draft invoice number together with its Self string.
 */
namespace Economics.Contracts.DTOs
{
    public class DraftInvoiceDTO
    {
        public int DraftInvoiceNumber { get; set; }
        public string Self { get; set; }
    }
}
