/*
 * Carries an invoice header with numbering, heading and text lines, booking state, dates, audit
 * fields and total. It also holds its company, lines and PDF files.
 */
namespace ContractRating.Contracts.DTOs {
	using System;
	using System.Collections.Generic;
	using ContractRating.Contracts.Enums;

	public class InvoiceDTO {
		/// <summary>
		/// invoiceType is a public field, not a property.
		/// </summary>
		public InvoiceType invoiceType;
		public int Id { get; set; }
		public int WLOperatorId { get; set; }
		public int CompanyId { get; set; }
		public int InvoiceNumber { get; set; }
		public string Heading { get; set; }

		public string TextLine1 { get; set; }
		public string TextLine2 { get; set; }
		public bool Booked { get; set; }
		public int BookedInvoiceNumber { get; set; }
		public DateTime InvoiceDate { get; set; }
		public DateTime Created { get; set; }
		public string CreatedUser { get; set; }
		public DateTime? LastEdit { get; set; }
		public string LastEditUser { get; set; }
		public decimal TotalPrice { get; set; }
		/// <summary>
		/// MarkAsDeleted is a flag on the record; setting it removes nothing by itself.
		/// </summary>
		public bool MarkAsDeleted { get; set; }
		public int InvoiceHandle { get; set; }

		public virtual CompanyDTO Company { get; set; }
		/// <summary>
		/// InvoiceLines and InvoicePDFs start as empty lists, so items can be added to a new
		/// invoice without a null check. Company has no default and may be null.
		/// </summary>
		public virtual List<InvoiceLineDTO> InvoiceLines { get; set; } = new List<InvoiceLineDTO>();
		public virtual List<InvoicePDFDTO> InvoicePDFs { get; set; } = new List<InvoicePDFDTO>();
	}
}
