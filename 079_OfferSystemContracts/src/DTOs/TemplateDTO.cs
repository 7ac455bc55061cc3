/*
 * Describes a template file for an operator. It holds file and type ids, a name, description, file
 * name and content type, an optional thumbnail, two flags, an optional page limit, audit fields
 * and the linked product groups.
 */
using System;
using System.Collections.Generic;

namespace OfferSystem.Contracts.DTOs
{
    public class TemplateDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int FileId { get; set; }
        public int TemplateTypeId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// Thumbnail holds raw image bytes and stays null unless it is set.
        /// </summary>
        public byte[] Thumbnail { get; set; }
        public bool IsDefault { get; set; }
        public bool LockTemplate { get; set; }
        /// <summary>
        /// MaxPageAmount is nullable, so having no limit is distinct from a limit of zero.
        /// </summary>
        public int? MaxPageAmount { get; set; }        
        public DateTime? TombStone { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        /// <summary>
        /// ProductGroups holds the slim link type without audit fields and is null until assigned.
        /// </summary>
        public List<TemplateProductGroupSimpleDTO> ProductGroups { get; set; }
    }
}
