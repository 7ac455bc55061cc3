/*
 * Presents one transaction on a uniquely identified item as a read-only grid row. The stored time
 * is treated as UTC and converted to Danish local time before it is formatted. Product, unique ID
 * and location come from the DTO. WlOperatorID, TransactionType, SourceType and Status are plain
 * values that keep their defaults until a caller sets them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Warehouse.Contracts.StatisticDTO;
using WpfControls.Attributes;

namespace Warehouse.Presentations
{
    public class UniqueWareTransaction
    {
        /// <summary>
        /// A dash separates month and year here, unlike the other row types. '/' still follows the
        /// current culture's date separator.
        /// </summary>
        const string dateTimeFormat = "dd/MM-yyyy HH':'mm':'ss";
        /// <summary>
        /// A Windows time zone ID that follows daylight saving. If the system lacks it,
        /// FindSystemTimeZoneById throws and first use of this type fails with
        /// TypeInitializationException.
        /// </summary>
        static TimeZoneInfo danishTime = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");

        UniqueWareStatLineDTO data;

        string transactionType;
        string sourceType;
        string status;

        public UniqueWareTransaction(UniqueWareStatLineDTO x)
        {
            data = x;
        }

        [Display(AutoGenerateField = false)]
        public UniqueWareStatLineDTO Data
        {
            get => data;
            set => data = value;
        }

        [Display(Order = 1)]
        [DisplayName("Whitelabel ID")]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayViewLength]
        public int WlOperatorID
        {
            // Auto-property not taken from the DTO; it is 0 until set.
            get;
            set;
        }

        [Display(Order = 2)]
        [DisplayName("Transaction date")]
        [DisplayViewLength]
        public string TransactionDate
        {
            // ConvertTimeFromUtc throws ArgumentException for a Local Kind and treats Unspecified
            // as UTC. For example, 12:00 UTC shows as 13:00 in winter and 14:00 in summer.
            get => TimeZoneInfo.ConvertTimeFromUtc(data.TransactionDate,danishTime).ToString(dateTimeFormat);
        }

        [Display(Order = 3)]
        [DisplayName("Transaction type")]
        [DisplayViewLength]
        public string TransactionType
        {
            get => transactionType;
            set => transactionType = value;
        }

        [Display(Order = 4)]
        [DisplayName("Source")]
        [DisplayViewLength]
        public string SourceType
        {
            get => sourceType;
            set => sourceType = value;
        }

        [Display(Order = 5)]
        [DisplayName("Product ID")]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayViewLength]
        public int ProductId
        {
            get => data.ProductId;
            
        }

        [Display(Order = 6)]
        [DisplayName("Product name")]
        [DisplayViewLength]
        public string ProductName
        {
            get => data.ProductName;
           
        }

        [Display(Order = 7)]
        [DisplayName("Unique ID")]
        [DisplayViewLength]
        public string UniqueID
        {
            // Identifies the single item involved, as opposed to ProductId, which is shared by all
            // items of that product.
            get => data.UniqueID;

        }

        [Display(Order = 8)]
        [DisplayName("Location ID")]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayViewLength]
        public int LocationID
        {
            get => data.LocationID;
            
        }

        [Display(Order = 9)]
        [DisplayName("Location")]
        [DisplayViewLength]
        public string LocationName
        {
            get => data.LocationName;
           
        }

        [Display(Order = 10)]
        [DisplayName("Status after transaction")]
        [DisplayViewLength]
        public string Status
        {
            // Backed by a plain field, not derived from the DTO; it is null until a caller assigns
            // it.
            get => status;
            set => status = value;
        }
    }
}
