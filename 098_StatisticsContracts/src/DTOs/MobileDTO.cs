/*
 * Describes a company's mobile number, with an optional employee, an optional close time and a
 * nested MobileInvoiceDTO.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class MobileDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public string MobileNumber { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime? Closed { get; set; }
        public int Extension { get; set; }
        /// <summary>
        /// Null until assigned, and nothing here keeps its MobileId equal to Id.
        /// </summary>
        public virtual MobileInvoiceDTO MobileInvoice { get; set; }
    }
}
