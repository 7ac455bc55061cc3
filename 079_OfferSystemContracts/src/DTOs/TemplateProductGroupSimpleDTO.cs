/*
 * Holds the template-to-product-group link without audit fields. TemplateDTO.ProductGroups is a
 * list of these.
 */
namespace OfferSystem.Contracts.DTOs
{
    public class TemplateProductGroupSimpleDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int TemplateId { get; set; }
        public int ProductGroupId { get; set; }
        public bool LockTemplate { get; set; }
    }
}
