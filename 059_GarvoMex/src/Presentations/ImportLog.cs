/*
 * Wraps an ImportLogDTO as a grid row. Every column except Type reads through the wrapped DTO each
 * time it is read, so replacing Data changes those columns at once. Type is the only value stored
 * on the row itself. Date columns become display strings through GetNullableDate with fixed format
 * patterns. Numeric columns are right-aligned, and InvoiceSum is shown with two decimals.
 */
using TaldeFen.Contracts;
using GarvoMex.Extensions;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace GarvoMex.Presentations
{
    /// <summary>
    /// Grid row over one import batch log. Type holds the translated billing type text set by the
    /// list view model; the enum itself stays in Data.
    /// </summary>
    public class ImportLog
    {
        private ImportLogDTO data;

        private string type;

        /// <summary>
        /// data must be non-null before the grid reads any column, because every getter except Type
        /// reads through it.
        /// </summary>
        public ImportLog(ImportLogDTO data)
        {
            this.data = data;
        }

        [Display(AutoGenerateField = false)]
        public ImportLogDTO Data
        {
            get => data;
            // The class does not implement INotifyPropertyChanged, so after Data is replaced a
            // bound grid is not told that the columns changed.
            set => data = value;
        }

        [Display(Order = 1)]
        [DisplayName("ID")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int ID
        {
            get => data.ID;
        }

        [Display(Order = 2)]
        [DisplayName("Type")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Type
        {
            get => type;
            set => type = value;
        }

        [Display(Order = 3)]
        [DisplayName("Period")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Period
        {
            // The pattern gives the year followed by the full month name in the current culture.
            get => DateTimeExtensions.GetNullableDate(data.Period, "yyyy MMMM");
        }

        [Display(Order = 4)]
        [DisplayName("File name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string FileName
        {
            get => data.FileName;
        }

        [Display(Order = 5)]
        [DisplayName("Imported date")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string ImportedDate
        {
            // In this pattern the quoted colons are literal characters. The unquoted '/' is the
            // custom format date separator, so it is replaced by the current culture's separator.
            get => DateTimeExtensions.GetNullableDate(data.ImportedDate, "dd/MM yyyy HH':'mm':'ss");
        }

        [Display(Order = 6)]
        [DisplayName("Imported by")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string ImportedBy
        {
            get => data.ImportedBy;
        }

        [Display(Order = 7)]
        [DisplayName("Import duration")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public TimeSpan ImportDuration
        {
            get => data.ImportDuration;
        }

        [Display(Order = 8)]
        [DisplayName("Normalized date")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string NormalizedDate
        {
            // This is the same GetNullableDate as above, called here in extension form.
            get => data.NormalizedDate.GetNullableDate("dd/MM yyyy HH':'mm':'ss");
        }

        [Display(Order = 9)]
        [DisplayName("Is normalized")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public bool IsNormalized
        {
            get => data.IsNormalized;
        }

        [Display(Order = 10)]
        [DisplayName("Records")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int Records
        {
            get => data.Records;
        }

        [Display(Order = 11)]
        [DisplayName("Failed normalizations")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int FailedNormalizations
        {
            get => data.FailedNormalizations;
        }

        [Display(Order = 12)]
        [DisplayName("Invoice sum")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal InvoiceSum
        {
            // F2 always shows two decimals, so 1234.5 displays as 1234.50, using the culture's
            // decimal separator.
            get => data.InvoiceSum;
        }

        [Display(Order = 13)]
        [DisplayName("Is imported")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public bool IsImported
        {
            get => data.IsImported;
        }
    }
}
