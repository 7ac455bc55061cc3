/*
 * Names one invoice to book by its company id and invoice number.
 */
namespace Economics.Contracts.DTOs
{
    public class BookInvoiceDTO
    {
        public int CompanyId { get; set; }
        public int InvoiceNumber { get; set; }

    }
}
