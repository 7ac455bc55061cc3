using System;

namespace OfferSystem.Contracts.DTOs
{
    /// <summary>
    /// Template metadata sent with an uploaded template file; Id and audit fields are set by the service.
    /// </summary>
    public class TemplateUploadDTO
    {
        public int TemplateTypeId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsDefault { get; set; }
        public bool LockTemplate { get; set; }
        public DateTime? TombStone { get; set; }
        public int? MaxPageAmount { get; set; }
    }
}
