/*
 * Bundles a company id, a full OfferDetailDTO and a list of string key-value pairs. Unlike a
 * dictionary, the list allows repeated keys and keeps the order they were added in.
 */
using OfferSystem.Contracts.DTOs;
using System.Collections.Generic;

namespace OfferSystem.Contracts.DTOs
{
    public class TemplatePreviewDTO
    {
        public int CompanyId { get; set; }
        public OfferDetailDTO Offer { get; set; }
        public List<KeyValuePair<string, string>> Placeholders { get; set; }
    }
}
