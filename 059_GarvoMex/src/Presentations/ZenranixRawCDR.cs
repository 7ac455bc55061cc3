/*
 * Wraps one raw call detail record DTO so a grid can show it, with each shown column read straight
 * from the wrapped DTO. The Display, DisplayName, DisplayViewLength and DisplayAlignment
 * attributes set which properties become columns, in what order, with what header, and whether
 * text is right-aligned. Two values are held apart from the DTO: the wrapped DTO itself, which can
 * be swapped, and a normalization result string that callers must assign. Every other property is
 * read-only.
 */
using TaldeFen.Contracts;
using TaldeFen.Enums;
using GarvoMex.Extensions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Telerik.Windows.Controls;
using WpfControls.Attributes;

namespace GarvoMex.Presentations
{
    public class ZenranixRawCDR
    {
        /// <summary>
        /// Backing DTO for all pass-through getters; the getters read it on every access. If it is
        /// null, each of those getters throws NullReferenceException.
        /// </summary>
        private ZenranixCDRRawDTO data;

        /// <summary>
        /// Held only here and never derived from the DTO. It stays null until a caller sets
        /// NormalizationResult, so the column is blank for a new instance.
        /// </summary>
        private string normalizationResult;

        /// <summary>
        /// The DTO is stored without a null check.
        /// </summary>
        public ZenranixRawCDR(ZenranixCDRRawDTO data)
        {
            this.data = data;
        }

        [Display(AutoGenerateField = false)]
        public ZenranixCDRRawDTO Data
        {
            get => data;
            set => data = value;
        }

        /// <summary>
        /// Hidden flag taken from the DTO's enum, not from the normalizationResult string. The flag
        /// and the column text can therefore disagree when a caller sets a text that does not match
        /// the enum.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public bool FailedToNormalized
        {
            get
            {
                return data.NormalizationResult == TaldeFen.Enums.NormalizationResult.Failed;
            }
        }

        /// <summary>
        /// First column. Unlike the other shown columns, its text comes from the separate field and
        /// not from the DTO.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Normalization result")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string NormalizationResult
        {
            get => normalizationResult;
            set => normalizationResult = value;
        }

        [Display(Order = 2)]
        [DisplayName("Normalization message")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string NormalizationMessage
        {
            get => data.NormalizationMessage;
        }

        /// <summary>
        /// The Right alignment goes only on properties that carry the DisplayAlignment attribute.
        /// CustomerNumber and AccountID are ints but have no such attribute, so they keep the
        /// default alignment.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Unique ID")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public long UniqueID
        {
            get => data.ID;
        }

        [Display(Order = 4)]
        [DisplayName("Import batch ID")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int ImportBatchId
        {
            get => data.ImportBatchId;
        }

        [Display(Order = 5)]
        [DisplayName("Import period")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string ImportPeriod
        {
            // Formats the DTO's import period with the .NET custom pattern "yyyy MMMM", that is
            // the four-digit year followed by the full month name. The helper's name suggests it
            // handles a null period, but its result for that case is not shown here.
            get => DateTimeExtensions.GetNullableDate(data.ImportPeriod, "yyyy MMMM");
        }

        [Display(Order = 6)]
        [DisplayName("Customer number")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public int CustomerNumber
        {
            get => data.CustomerNumber;
        }

        [Display(Order = 7)]
        [DisplayName("Customer name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string CustomerName
        {
            get => data.CustomerName;
        }

        [Display(Order = 8)]
        [DisplayName("Channel ID")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string ChannelId
        {
            get => data.ChannelId;
        }

        /// <summary>
        /// Date and Time are shown exactly as the DTO holds them, with no formatting, unlike
        /// ImportPeriod.
        /// </summary>
        [Display(Order = 9)]
        [DisplayName("Date")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Date
        {
            get => data.Date;
        }

        [Display(Order = 10)]
        [DisplayName("Time")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Time
        {
            get => data.Time;
        }

        [Display(Order = 11)]
        [DisplayName("Sender")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Sender
        {
            get => data.Sender;
        }

        [Display(Order = 12)]
        [DisplayName("Destination")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Destination
        {
            get => data.Destination;
        }

        /// <summary>
        /// The raw int is shown without a unit or any conversion.
        /// </summary>
        [Display(Order = 13)]
        [DisplayName("Duration")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int Duration
        {
            get => data.Duration;
        }

        [Display(Order = 14)]
        [DisplayName("Platform")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Platform
        {
            get => data.Platform;
        }

        /// <summary>
        /// The three tariff columns (orders 15 to 17) show the DTO's int values unscaled, so any
        /// scaling to currency happens outside this class.
        /// </summary>
        [Display(Order = 15)]
        [DisplayName("Total tariff")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int TotalTariff
        {
            get => data.TotalTariff;
        }

        [Display(Order = 16)]
        [DisplayName("Start tariff")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int StartTariff
        {
            get => data.StartTariff;
        }

        /// <summary>
        /// MinuteTarifff keeps the DTO member's spelling; the property name must match any binding
        /// that refers to it.
        /// </summary>
        [Display(Order = 17)]
        [DisplayName("Minute tariff")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int MinuteTarifff
        {
            get => data.MinuteTarifff;
        }

        [Display(Order = 18)]
        [DisplayName("Trafic class")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int TraficClass
        {
            get => data.TraficClass;
        }

        [Display(Order = 19)]
        [DisplayName("Direction")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Direction
        {
            get => data.Direction;
        }

        [Display(Order = 20)]
        [DisplayName("Type")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Type
        {
            get => data.Type;
        }

        [Display(Order = 21)]
        [DisplayName("Extension")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Extension
        {
            get => data.Extension;
        }

        [Display(Order = 22)]
        [DisplayName("Roaming")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Roaming
        {
            get => data.Roaming;
        }

        /// <summary>
        /// The header text matches the property name Bundel as written.
        /// </summary>
        [Display(Order = 23)]
        [DisplayName("Bundel")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Bundel
        {
            get => data.Bundel;
        }

        [Display(Order = 24)]
        [DisplayName("Order number")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Ordernumber
        {
            get => data.Ordernumber;
        }

        /// <summary>
        /// Last column, order 25. A new column must take the next order number, or it must shift
        /// the numbers of the existing columns.
        /// </summary>
        [Display(Order = 25)]
        [DisplayName("Account ID")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public int AccountID
        {
            get => data.AccountID;
        }
    }
}
