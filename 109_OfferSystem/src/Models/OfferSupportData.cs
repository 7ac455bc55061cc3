/*
 * Pairs a company id with an order id and holds nothing else.
 */
namespace OfferSystem.Models
{
    public class OfferSupportData
    {
        public int CompanyId { get; set; }
        public int OrderId { get; set; }
    }
}
