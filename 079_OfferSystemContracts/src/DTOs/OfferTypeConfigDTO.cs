/*
 * Stores an integer Height, an integer Width and a ShowPrice flag, keyed by WLOperatorId and
 * OfferTypeId, with audit fields. The class has no separate Id property.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class OfferTypeConfigDTO
    {
        public int WLOperatorId { get; set; }
        public int OfferTypeId { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public bool ShowPrice { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
