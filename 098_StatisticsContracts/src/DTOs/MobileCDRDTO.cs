/*
 * Annotates one mobile call record with OpenExcel Name, Visible and Format attributes. Forbrug,
 * InvoiceAmount, ToNumber, DestinationName and Operator carry no Visible(false), and every other
 * member does. Every property is virtual, so a derived class can override it.
 */
using System;
using OpenExcel;

namespace Statistics.Contracts.DTOs
{
    public class MobileCDRDTO
    {
        [Visible(false)]
        public virtual string MSISDN { get; set; }

        [Visible(false)]
        public virtual string ServiceCode { get; set; }

        public virtual string Forbrug { get; set; }

        [Name("Invoice Amount")]
        public virtual decimal InvoiceAmount { get; set; }

        [Visible(false)]
        public virtual string InvoiceCompany { get; set; }

        /// <summary>
        /// The Format pattern is day-month-year with a 24-hour clock and seconds.
        /// </summary>
        [Visible(false)]
        [Format("dd-MM-yyyy HH:mm:ss")]
        public virtual DateTime StartTime { get; set; }

        [Name("To Number")]
        public virtual string ToNumber { get; set; }

        [Name("Destination Name")]
        public virtual string DestinationName { get; set; }

        public virtual string Operator { get; set; }

        /// <summary>
        /// Carries both a Name and Visible(false), so changing one does not change the other.
        /// </summary>
        [Name("Fakturatekst")]
        [Visible(false)]
        public virtual string InvoiceText { get; set; }

        [Visible(false)]
        public virtual long Duration { get; set; }

        [Visible(false)]
        public virtual string CallTypeGroup { get; set; }
    }
}
