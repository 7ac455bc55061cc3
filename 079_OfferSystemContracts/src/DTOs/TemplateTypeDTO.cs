/*
 * Defines a template type per operator with a name, a description, an integer SortBy value, an
 * OfferTypeId and audit fields.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class TemplateTypeDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int SortBy { get; set; }
        public int OfferTypeId { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
