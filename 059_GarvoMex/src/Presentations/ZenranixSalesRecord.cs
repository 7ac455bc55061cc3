/*
 * Wraps a ZenranixSalesRecordRatedDTO as one grid row, exposing a short list of columns set by the
 * Display, DisplayName, DisplayViewLength, DisplayAlignment and DisplayFormat attributes. Every
 * column except the hidden Data property reads through to the DTO on each get. Only the period is
 * formatted here, and it is formatted directly rather than through GetNullableDate.
 */
using WpfControls.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using TaldeFen.Contracts;

namespace GarvoMex.Presentations
{
    public class ZenranixSalesRecord
    {
        /// <summary>
        /// The DTO behind every column, with no null check. If it is null, reading any column
        /// throws NullReferenceException.
        /// </summary>
        private ZenranixSalesRecordRatedDTO data;

        public ZenranixSalesRecord(ZenranixSalesRecordRatedDTO data)
        {
            this.data = data;
        }

        /// <summary>
        /// Hidden from generated columns. Replacing the DTO changes what every column returns from
        /// the next read, though nothing here notifies the grid.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ZenranixSalesRecordRatedDTO Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        [Display(Order = 1)]
        [DisplayName("Unique ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public long ID => this.data.ID;

        [Display(Order = 2)]
        [DisplayName("Import batch ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int ImportBatchId => this.data.ImportBatchID;

        /// <summary>
        /// Calls ToString with "yyyy MMMM" on the DTO's Period, giving the year followed by the
        /// month name, with no day.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Period")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Period => this.data.Period.ToString("yyyy MMMM");

        [Display(Order = 4)]
        [DisplayName("Description")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Description => this.data.Description;

        /// <summary>
        /// The grid shows this as "Whitelabel ID" and the next column as "Whitelabel", mapped from
        /// WlOperatorID and WlOperator on the DTO.
        /// </summary>
        [Display(Order = 5)]
        [DisplayName("Whitelabel ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int WlOperatorID => this.data.WlOperatorID;

        [Display(Order = 6)]
        [DisplayName("Whitelabel")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Whitelabel => this.data.WlOperator;

        [Display(Order = 7)]
        [DisplayName("Company ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int CompanyID => this.data.CompanyID;

        [Display(Order = 8)]
        [DisplayName("Company")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Company => this.data.Company;

        [Display(Order = 9)]
        [DisplayName("Product ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int ProductID => this.data.ProductID;

        [Display(Order = 10)]
        [DisplayName("Product")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Product => this.data.ProductName;

        [Display(Order = 11)]
        [DisplayName("Quantity")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int Quantity => this.data.Quantity;

        [Display(Order = 12)]
        [DisplayName("Unit net price")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal UnitNetPrice => this.data.UnitNetPrice;

        /// <summary>
        /// Displayed with two decimals exactly as stored, so 12.5 appears as 12.50 rather than
        /// being scaled or given a percent sign. The "(%)" appears only in the header.
        /// </summary>
        [Display(Order = 13)]
        [DisplayName("Discount (%)")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal DiscountAsPercent => this.data.DiscountAsPercent;

        /// <summary>
        /// Read straight from the DTO and shown with two decimals. It is not computed here from
        /// Quantity, UnitNetPrice or DiscountAsPercent.
        /// </summary>
        [Display(Order = 14)]
        [DisplayName("Invoice amount")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal InvoiceAmount => this.data.InvoiceAmount;
    }
}
