/*
 * Holds a signature text for a company under a white-label operator, with a type code and an
 * IsHtml flag telling whether the text is HTML. Created is nullable here.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanySignatureDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int WLOperatorId { get; set; }
        public int SignatureType { get; set; }
        public string SignatureText { get; set; }
        public bool IsHtml { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
