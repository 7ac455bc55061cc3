/*
 * Holds one invoice row as plain settable properties. The attributes let a view that reads them
 * order the columns 1 to 7, caption them, and show both price columns right-aligned with two
 * decimals.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;

namespace Warehouse.Presentations
{
    public class InvoiceLine
    {
        [Display(Order = 1)]
        [DisplayName("Product ID")]
        [DisplayViewLength()]
        public int ProductID { get; set; }
        [Display(Order = 2)]
        [DisplayName("Product")]
        [DisplayViewLength()]
        public int Product { get; set; }
        [Display(Order = 3)]
        [DisplayName("Ordered quantity")]
        [DisplayViewLength()]
        public int OrderedQuantity { get; set; }
        [Display(Order = 4)]
        [DisplayName("Received quantity")]
        [DisplayViewLength()]
        public int ReceivedQuantity { get; set; }
        [Display(Order = 5)]
        [DisplayName("Invoiced quantity")]
        [DisplayViewLength()]
        public int InvoicedQuantity { get; set; }
        /// <summary>
        /// "{0:F2}" shows 12.5 as 12.50. The three quantity columns carry no format string, so they
        /// show as plain integers.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Average price")]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayViewLength()]
        [DisplayAlignment(System.Windows.TextAlignment.Right)]
        public decimal AveragePrice { get; set; }
        [Display(Order = 7)]
        [DisplayName("Total price")]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayViewLength()]
        [DisplayAlignment(System.Windows.TextAlignment.Right)]
        public decimal TotalPrice { get; set; }
    }
}
