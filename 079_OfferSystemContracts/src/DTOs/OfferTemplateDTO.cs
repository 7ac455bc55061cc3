/*
 * Links an offer to a template by id and places it at a given Position.
 */
namespace OfferSystem.Contracts.DTOs
{
    public class OfferTemplateDTO
    {
        public int Id { get; set; }
        public int OfferId { get; set; }
        public int TemplateId { get; set; }
        public int Position { get; set; }
    }
}
