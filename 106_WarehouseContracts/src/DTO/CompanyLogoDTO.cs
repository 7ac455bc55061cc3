/*
 * Links a logo name and an optional attached file id to a company; Company and
 * LogoERPAttachedFileID may be null.
 */
namespace Warehouse.Contracts.DTO
{
    public class CompanyLogoDTO
    {
        public int Id { get; set; }
        public int? Company { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public int? LogoERPAttachedFileID { get; set; }
    }
}
