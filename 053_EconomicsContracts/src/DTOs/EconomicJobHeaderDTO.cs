/*
 * Describes a job header for one company with a heading, two text lines, Gebyr and Total amounts,
 * audit fields and its child EconomicJobLineDTO rows.
 */
using System;
using System.Collections.Generic;

namespace Economics.Contracts.DTOs
{
    public class EconomicJobHeaderDTO
    {
        public EconomicJobHeaderDTO()
        {
        }
        public int Id { get; set; }

        public int? Company { get; set; }

        public string CompanyName { get; set; }

        public string LineType { get; set; }

        public string Heading { get; set; }

        public string TextLine1 { get; set; }

        public string TextLine2 { get; set; }

        public decimal Gebyr { get; set; }

        public decimal Total { get; set; }

        /// <summary>
        /// Created and LastEdit are nullable, so a header without audit data holds null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        /// <summary>
        /// Starts as an empty list, so lines can be added without a null check, though the setter
        /// still lets a caller assign null.
        /// </summary>
        public List<EconomicJobLineDTO> economicJobLines { get; set; } = new List<EconomicJobLineDTO>();

    }
}
