/*
 * Middle level of the mobile statistics tree: one service's totals inside a MobileStatisticDTO,
 * with its MobileCDRDTO rows in CDRs.
 */
using OpenExcel;
using System.Collections.Generic;

namespace Statistics.Contracts.DTOs
{
    public class ServiceStatisticDTO
    {
        public virtual string MSISDN { get; set; }

        /// <summary>
        /// Servicekode and Forbrug have no Name attribute, while InvoiceAmount and InvoiceCompany
        /// do.
        /// </summary>
        public virtual string Servicekode { get; set; }

        public virtual string Forbrug { get; set; }

        [Name("Beløb")]
        public virtual decimal InvoiceAmount { get; set; }

        [Name("Fakturafirma")]
        public virtual string InvoiceCompany { get; set; }

        public virtual List<MobileCDRDTO> CDRs { get; set; }
    }
}
