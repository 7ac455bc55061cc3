/*
 * Holds the invoice text for one mobile, tied to it only by the MobileId value.
 */
namespace Statistics.Contracts.DTOs
{
    public class MobileInvoiceDTO
    {
        public int Id { get; set; }
        public int MobileId { get; set; }
        public string InvoiceText { get; set; }
    }
}
