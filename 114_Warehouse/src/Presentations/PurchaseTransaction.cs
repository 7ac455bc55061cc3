/*
 * Presents one incoming statistics line as a read-only grid row. Each property reads through to
 * the wrapped DTO. The attributes set column order, headers, widths and alignment, and show costs
 * with two decimals.
 */
using System.Windows;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using Warehouse.Contracts.StatisticDTO;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Warehouse.Presentations
{
    public class PurchaseTransaction
    {
        /// <summary>
        /// The format matches PresentationHelper's date-time format, but the dates here are
        /// formatted as stored, with no UTC-to-Danish conversion. The '/' is replaced by the
        /// current culture's date separator.
        /// </summary>
        const string dateTimeFormat = "dd/MM yyyy HH':'mm':'ss";

        public PurchaseTransaction(IncomingStatLineDTO incomingStatLine)
        {
            // Every getter dereferences stat, so a null line makes any column read throw.
            stat = incomingStatLine;
        }

        /// <summary>
        /// The setter swaps the underlying line, but the class raises no change notification, so a
        /// bound grid keeps showing the old values.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public IncomingStatLineDTO IncomingStatLine { get => stat; set => stat = value; }
        IncomingStatLineDTO stat;

        #region Grid Columns

        [Display(Order = 1), DisplayName("From date"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string FromDate { get => stat.FromDate.ToString(dateTimeFormat); }

        [Display(Order = 2), DisplayName("To date"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string ToDate { get => stat.ToDate.ToString(dateTimeFormat); }

        [Display(Order = 3), DisplayName("Supplier"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string SupplierName { get => stat.SupplierName; }

        [Display(Order = 4), DisplayName("Supplier ID"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), DisplayAlignment(TextAlignment.Right)]
        public int Supplier { get => stat.Supplier; }

        [Display(Order = 5), DisplayName("Product ID"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public int ProductId { get => stat.ProductId; }

        [Display(Order = 6), DisplayName("Product name"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string ProductName { get => stat.ProductName; }

        [Display(Order = 7), DisplayName("Quantity"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), DisplayAlignment(TextAlignment.Right)]
        public int Quantity { get => stat.Quantity; }

        [Display(Order = 8), DisplayName("Average cost"), DisplayFormat(DataFormatString = "{0:F2}"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), DisplayAlignment(TextAlignment.Right)]
        public decimal AverageCost { get => stat.AverageCost; }

        [Display(Order = 9), DisplayName("Total cost"), DisplayFormat(DataFormatString = "{0:F2}"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), DisplayAlignment(TextAlignment.Right)]
        public decimal TotalCost { get => stat.TotalCost; }

        /// <summary>
        /// This is the only column with a fixed width of 150 pixels instead of Auto.
        /// </summary>
        [Display(Order = 10), DisplayName("Unique ID"), DisplayViewLength(UnitType = GridViewLengthUnitType.Pixel, Width = 150)]
        public string UniqueId { get => stat.UniqueId; }

        #endregion

        
    }
}
