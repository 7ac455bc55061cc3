using System;

namespace ContactService.Contracts.DTOs
{
    /// <summary>
    /// A company's speed dial as the contact service stores it: a short extension that dials
    /// Number, optionally filed in a speed-dial phone book.
    /// </summary>
    public class SpeedDialDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public decimal Extension { get; set; }
        public string Number { get; set; }
        public string NumberType { get; set; }
        public string Name { get; set; }
        public string CompanyName { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public int? SpeedDialPhoneBookId { get; set; }
        public string SpeedDialPhoneBookName { get; set; }
        public bool IsMobile { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
