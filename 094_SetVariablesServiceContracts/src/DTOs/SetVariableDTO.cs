/*
 * Holds one named variable and its string Value for a company and extension, plus ContentHolder,
 * GoToExtension and audit fields.
 */
using System;

namespace SetVariablesService.Contracts.DTOs
{
    public class SetVariableDTO
    {
        public int ID { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Extension is a decimal rather than an int, so it can carry fractional values.
        /// </summary>
        public decimal Extension { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string ContentHolder { get; set; }
        public string GoToExtension { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        /// <summary>
        /// Created is nullable here, unlike in CompanyAnonymousInboundCallsDTO.
        /// </summary>
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }

    }
}
