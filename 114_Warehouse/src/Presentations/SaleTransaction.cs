/*
 * Presents one outgoing statistics line as a read-only grid row. Each column reads straight from
 * the wrapped DTO on every access, and the display attributes set heading, order, width, alignment
 * and number format. The from and to dates are turned into text here with a fixed pattern, so the
 * row exposes them as strings rather than as DateTime values.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Warehouse.Contracts.StatisticDTO;
using WpfControls.Attributes;

namespace Warehouse.Presentations
{
    public class SaleTransaction
    {
        /// <summary>
        /// Day and month come first, then the four-digit year after a space and 24-hour time. The
        /// quoted colons stay literal, but '/' is replaced by the current culture's date separator
        /// because ToString gets no culture.
        /// </summary>
        const string dateTimeFormat = "dd/MM yyyy HH':'mm':'ss";
        /// <summary>
        /// Private property holding the DTO; every getter dereferences it, so a null line makes
        /// them throw NullReferenceException.
        /// </summary>
        OutgoingStatLineDTO outgoingStat { get; set; }

        public SaleTransaction(OutgoingStatLineDTO outgoingStatLine)
        {
            outgoingStat = outgoingStatLine;
        }

        [Display(AutoGenerateField = false)]
        public OutgoingStatLineDTO OutgoingStatLine
        {
            get => outgoingStat;
            // Nothing is cached, so assigning a new line changes every column at once.
            set => outgoingStat = value;
        }

        [Display(Order = 1)]
        [DisplayName("Whitelabel")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int WlOperator
        {
            get => outgoingStat.WlOperator;
        }

        [Display(Order = 1)]
        [DisplayName("From date")]
        [DisplayViewLength]
        public string FromDate
        {
            get => outgoingStat.FromDate.ToString(dateTimeFormat);

        }

        [Display(Order = 2)]
        [DisplayName("To date")]
        [DisplayViewLength]
        public string ToDate
        {
            get => outgoingStat.ToDate.ToString(dateTimeFormat);
            
        }

        [Display(Order = 3)]
        [DisplayName("Product ID")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int ProductId
        {
            get => outgoingStat.ProductId;
            
        }

        [Display(Order = 4)]
        [DisplayName("Product name")]
        [DisplayViewLength]
        public string ProductName
        {
            get => outgoingStat.ProductName;
          
        }

        [Display(Order = 5)]
        [DisplayName("Quantity")]
        [DisplayViewLength]
        public int Quantity
        {
            get => outgoingStat.Quantity;
            
        }

        /// <summary>
        /// F2 rounds for display only; a cost of 3.456 shows as 3.46.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Average cost")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        public decimal AverageCost
        {
            get => outgoingStat.AverageCost;
            
        }

        [Display(Order = 7)]
        [DisplayName("Total cost")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        public decimal TotalCost
        {
            get => outgoingStat.TotalCost;
            
        }
    }
}
