/*
 * Holds one shared placeholder with its audit fields; unlike CustomPlaceholderDTO, it carries no
 * operator id and no replacement value.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    /// <summary>
    /// A placeholder name that templates may contain.
    /// </summary>
    public class PlaceholderDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
