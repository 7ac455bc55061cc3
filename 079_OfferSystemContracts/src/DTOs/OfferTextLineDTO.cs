/*
 * Holds one free text line for an offer, tied to a TemplateId and placed by Position.
 */
namespace OfferSystem.Contracts.DTOs
{
    public class OfferTextLineDTO
    {
        public int Id { get; set; }
        public int OfferId { get; set; }
        public int TemplateId { get; set; }
        public int Position { get; set; }
        public string Text { get; set; }
    }
}
