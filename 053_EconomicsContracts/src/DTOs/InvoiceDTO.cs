/*
 * Represents an invoice with header texts, type, booking state, dates, total, deletion mark and
 * audit fields, plus its company, lines and PDFs.
 */
using Economics.Contracts.Enums;
using System;
using System.Collections.Generic;

namespace Economics.Contracts.DTOs
{
    public class InvoiceDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public int InvoiceNumber { get; set; }
        public string Heading { get; set; }
        public string TextLine1 { get; set; }
        public string TextLine2 { get; set; }
        /// <summary>
        /// InvoiceType is a public field, not a property, so serializers and mappers that handle
        /// only properties skip it unless set up to include fields.
        /// </summary>
        public InvoiceType InvoiceType;
        public bool Booked { get; set; }
        public int BookedInvoiceNumber { get; set; }
        public DateTime InvoiceDate { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public decimal? TotalPrice { get; set; }
        public bool MarkAsDeleted { get; set; }

        public virtual CompanyDTO Company { get; set; }

        /// <summary>
        /// Both collections start as empty lists, so an invoice with no lines or PDFs reports a
        /// count of zero rather than null.
        /// </summary>
        public virtual List<InvoiceLineDTO> InvoiceLines { get; set; } = new List<InvoiceLineDTO>();

        public virtual List<InvoicePDFDTO> InvoicePDFs { get; set; } = new List<InvoicePDFDTO>();

    }
}
