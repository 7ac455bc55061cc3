/*
 * Carries one booked invoice as a flat grid row. It has auto-properties only and raises no change
 * notification. Display Order fixes the columns one to eight, and ReadOnly keeps every cell
 * uneditable.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace EconomicWPF.Presentation
{
    /// <summary>
    /// Grid row for one booked invoice, mapped from EconomicInvoice; InvoiceNumber is the booked
    /// invoice number (see EconomicMapperConfiguration), RecipientName is flattened from
    /// Recipient.Name. Read-only.
    /// </summary>
    public class EconomicInvoicePresentation
    {
        [Display(Order = 1)]
        [DisplayName("Invoice Number")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public int InvoiceNumber { get; set; }

        /// <summary>
        /// No DisplayFormat is set on either date, so Date and DueDate appear in whatever format
        /// the grid applies to DateTime.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Date")]
        [ReadOnly(true)]
        public DateTime Date { get; set; }

        [Display(Order = 3)]
        [DisplayName("Due Date")]
        [ReadOnly(true)]
        public DateTime DueDate { get; set; }

        [Display(Order = 4)]
        [DisplayName("Recipient")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string RecipientName { get; set; }

        [Display(Order = 5)]
        [DisplayName("Currency")]
        [ReadOnly(true)]
        public string Currency { get; set; }

        /// <summary>
        /// The net amount.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Net Amount")]
        [ReadOnly(true)]
        public decimal TotalPrice { get; set; }

        /// <summary>
        /// The row computes nothing. Net, gross and remainder are shown as given, and no relation
        /// between them is enforced here.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Gross Amount")]
        [ReadOnly(true)]
        public decimal GrossAmount { get; set; }

        [Display(Order = 8)]
        [DisplayName("Remainder")]
        [ReadOnly(true)]
        public decimal Remainder { get; set; }
    }
}
