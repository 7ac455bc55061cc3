/*
 * Holds one company's outcome within a rating run: when it was rated, on which server, whether it
 * succeeded, and any error message.
 */
using System;

namespace ContractRating.Contracts.DTOs
{

    public class RatingLogCompanyDTO
    {

        public int Id { get; set; }

        public int RatingId { get; set; }

        public int CompanyId { get; set; }

        public string CompanyName { get; set; }

        public DateTime? Rated { get; set; }

        public string ServerName { get; set; }

        public bool Succeeded { get; set; }

        public string ErrorMessage { get; set; }
    }
}
