/*
 * Identifies an offer by company id and name, order id and offer id.
 */
namespace OfferSystem.Models
{
    public class OpenOfferData
    {
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public int OrderId { get; set; }
        public int OfferId { get; set; }
    }
}
