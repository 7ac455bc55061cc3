/*
 * Groups an invoice's number, company, date, note texts, a salesperson reference and product
 * lines; RefererenceDTO and SalesPersonDTO nest the salesperson's employee number.
 */
using Economics.Contracts.Enums;
using System;
using System.Collections.Generic;

namespace Economics.Contracts.DTOs
{
    public class InvoiceTemplateDTO
    {
        public int InvoiceNumber { get; set; }
        public int CompanyID { get; set; }
        public DateTime date { get; set; }
        public NoteDTO Notes { get; set; } 
        public RefererenceDTO References { get; set; }
        public List<InvoiceLineDTO> Products { get; set; } = new List<InvoiceLineDTO>();
        /// <summary>
        /// invoiceType is a public field like the one on InvoiceDTO, so property-only mapping
        /// leaves it out.
        /// </summary>
        public InvoiceType invoiceType;
    }


    public class RefererenceDTO
    {
        public SalesPersonDTO SalePerson { get; set; }
    }

    public class SalesPersonDTO
    {
        public int EmployeeNumber { get ;set; }

    }
}
