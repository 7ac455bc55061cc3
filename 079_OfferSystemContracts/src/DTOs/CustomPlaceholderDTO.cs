using System;

namespace OfferSystem.Contracts.DTOs
{
    /// <summary>
    /// A placeholder of one operator with its own fixed replacement Value.
    /// </summary>
    public class CustomPlaceholderDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
