/*
 * Presents one per-supplier incoming statistics record as a read-only grid row. Every column reads
 * the wrapped DTO when accessed. The earliest and latest transaction times are formatted as text
 * with a fixed day-first pattern, and the total price is shown with two decimals.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Warehouse.Contracts.StatisticDTO;
using WpfControls.Attributes;

namespace Warehouse.Presentations
{
    public class SupplierStatistic
    {
        IncomingStatDTO stat;
        /// <summary>
        /// '/' in this pattern becomes the current culture's date separator, because the ToString
        /// calls below pass no culture.
        /// </summary>
        const string dateTimeFormat = "dd/MM yyyy HH':'mm':'ss";

        public SupplierStatistic(IncomingStatDTO x)
        {
            stat = x;
        }

        [Display(AutoGenerateField = false)]
        public IncomingStatDTO IncomingStat
        {
            get => stat;
            // Nothing is cached, so assigning a new DTO changes every column.
            set => stat = value;
        }

        [Display(Order = 1)]
        [DisplayName("Supplier")]
        [DisplayViewLength]
        public string SupplierName
        {
            get => stat.SupplierName;
            
        }

        [Display(Order = 2)]
        [DisplayName("Supplier ID")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int Supplier
        {
            // The numeric supplier ID; the readable name is in SupplierName.
            get => stat.Supplier;
            
        }

        [Display(Order = 3)]
        [DisplayName("Earliest transaction")]
        [DisplayViewLength]
        public string FromDate
        {
            get => stat.FromDate.ToString(dateTimeFormat);
            
        }

        [Display(Order = 4)]
        [DisplayName("Latest transaction")]
        [DisplayViewLength]
        public string ToDate
        {
            get => stat.ToDate.ToString(dateTimeFormat);
            
        }

        [Display(Order = 5)]
        [DisplayName("Total price")]
        [DisplayViewLength]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal TotalPrice
        {
            // F2 rounds for display only, so 1234.567 appears as 1234.57.
            get => stat.TotalPrice;
            
        }
    }
}
