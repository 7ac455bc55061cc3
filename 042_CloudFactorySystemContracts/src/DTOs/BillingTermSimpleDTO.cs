/*
 * Plain data carrier pairing a billing term's id, display text and month count.
 */
namespace CloudFactorySystem.Contracts.DTOs
{
    public class BillingTermSimpleDTO
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public int Months { get; set; }
    }
}
