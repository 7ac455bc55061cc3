/*
 * Presents one storage movement as an expandable grid row, with hidden members for the DTO and its
 * details. On construction each DTO detail is wrapped in a TransactionDetail, and IsExpandable is
 * true only when at least one exists. Most columns read the DTO on every access. SourceType and
 * TransactionType are not derived from it: they stay null until a caller assigns text to them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using Warehouse.Contracts.DTO;
using Warehouse.Core.Mappers;
using WpfControls.Attributes;

namespace Warehouse.Presentations
{
    public class Transaction
    {
        /// <summary>
        /// '/' becomes the current culture's date separator, since TransactionDate formats without
        /// a culture; the quoted colons stay literal.
        /// </summary>
        const string dateTimeFormat = "dd/MM yyyy HH':'mm':'ss";
        StorageMovementDTO data;

        string sourceType;
        string transactionDescription;

        /// <summary>
        /// Built once in the constructor and reused by IsExpandable and Details.
        /// </summary>
        List<TransactionDetail> details;

        public Transaction(StorageMovementDTO moveLine)
        {
            data = moveLine;
            // Enumerable.Select throws ArgumentNullException if data.Details is null. Later
            // changes to that collection do not reach this list.
            details = data.Details.Select(x => new TransactionDetail(x)).ToList();
        }

        [Display(AutoGenerateField = false)]
        public StorageMovementDTO Data
        {
            get => data;
            // Setting Data changes the DTO-backed columns but keeps the details, SourceType and
            // TransactionType built or set for the earlier DTO.
            set => data = value;
        }

        [Display(AutoGenerateField = false)]
        public bool IsExpandable
        {
            // An empty Details collection gives false here.
            get => details.Any();
        }

        [Display(Order = 2)]
        [DisplayName("Transaction date")]
        [DisplayViewLength]
        public string TransactionDate
        {
            get => data.TransactionDate.ToString(dateTimeFormat);

        }

        [Display(Order = 3)]
        [DisplayName("Whitelabel")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int WlOperatorID
        {
            get => data.WlOperatorID;
        }

        [Display(Order = 4)]
        [DisplayName("SourceType")]
        [DisplayViewLength]
        public string SourceType
        {
            // Plain field, not read from the DTO; it holds whatever the caller assigns.
            get => sourceType;
            set => sourceType = value;
        }

        [Display(Order = 5)]
        [DisplayName("Source ID")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int SourceID
        {
            get => data.SourceID;
           
        }

        [Display(Order = 6)]
        [DisplayName("Receiver")]
        [DisplayViewLength]
        public string Transactor
        {
            // Shown under the heading Receiver, but the value is the DTO's TransactorName;
            // TransactorID below is its ID.
            get => data.TransactorName;
            
        }

        [Display(Order = 7)]
        [DisplayName("Receiver ID")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int TransactorID
        {
            get => data.TransactorID;
            
        }

        [Display(Order = 8)]
        [DisplayName("Transaction type")]
        [DisplayViewLength]
        public string TransactionType
        {
            get => transactionDescription;
            // Backed by transactionDescription rather than a DTO field, so it is empty until set.
            set => transactionDescription = value;
        }

        [Display(Order = 9)]
        [DisplayName("Transaction ID")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int TransactionID
        {
            get => data.TransactionID;
            
        }

        [Display(Order = 10)]
        [DisplayName("Location ID")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int LocacationID
        {
            get => data.LocationID;
           
        }

        [Display(Order = 11)]
        [DisplayName("Location")]
        [DisplayViewLength]
        public string Location
        {
            get => data.Location;
           
        }

        [Display(Order = 12)]
        [DisplayName("Product ID")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int ProductID
        {
            get => data.ProductID;
          
        }

        [Display(Order = 13)]
        [DisplayName("Product")]
        [DisplayViewLength]
        public string Product
        {
            get => data.Product;
            
        }

        [Display(Order = 14)]
        [DisplayName("Affected Units")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int AffectedUnits
        {
            get => data.AffectedUnits;
           
        }

        [Display(Order = 15)]
        [DisplayName("Transaction value")]
        [DisplayViewLength]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal LineValue
        {
            // The value of this movement alone; WarehouseValue and TotalUnits are separate DTO
            // fields and are not summed here.
            get => data.LineValue;
            
        }

        [Display(Order = 16)]
        [DisplayName("Average price")]
        [DisplayViewLength]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal AveragePrice
        {
            // F2 rounds for display only; 7.125 appears as 7.13 under the default midpoint
            // rounding.
            get => data.AveragePrice;
            
        }

        [Display(Order = 17)]
        [DisplayName("Total units")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int TotalUnits
        {
            get => data.TotalUnits;
            
        }

        [Display(Order = 18)]
        [DisplayName("Total Warehouse value")]
        [DisplayViewLength]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal WarehouseValue
        {
            get => data.WarehouseValue;
            
        }

        [Display(Order = 19)]
        [DisplayName("Transaction user")]
        [DisplayViewLength]
        public string TransactionUser
        {
            get => data.TransactionUser;
           
        }

        [Display(Order = 20)]
        [DisplayName("Url")]
        [DisplayViewLength]
        public string Url
        {
            // Exposes the DTO's SourceUrl unchanged.
            get => data.SourceUrl;
            
        }

        /// <summary>
        /// Hidden from generated columns; it supplies the child rows when the row is expanded.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<TransactionDetail> Details
        {
            get => details;
        }
    }
}
