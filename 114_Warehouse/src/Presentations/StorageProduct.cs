/*
 * Presents one product on a storage card as an expandable grid row, combining the product DTO with
 * a whitelabel ID and name from the caller. The caller then adds per-location rows through
 * AddLocationCounter, and each new LocationCounter is given the product's average unit value at
 * the time of that call. LocationCounters serves as the child rows. IsExpandable is true even when
 * no location was added.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Warehouse.Contracts.DTO;
using WpfControls.Attributes;

namespace Warehouse.Presentations
{
    public class StorageProduct
    {
        List<LocationCounter> locationCounters;

        public StorageProduct(StorageCardProductDTO data, int wlId, string wlName)
        {
            this.data = data;
            whitelabel = wlName;
            whitelabelID = wlId;
            // Starts empty; rows appear only through AddLocationCounter or through direct changes
            // to the exposed list.
            locationCounters = new List<LocationCounter>();
        }

        [Display(AutoGenerateField = false)]
        public StorageCardProductDTO Data
        {
            get => data;
            set => data = value;
        }

        /// <summary>
        /// Private auto-property backing Data, set by the constructor and the Data setter.
        /// </summary>
        private StorageCardProductDTO data { get; set; }

        [Display(Order = 1)]
        [DisplayName("Whitelabel ID")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int WhitelabelID
        {
            get => whitelabelID;
        }

        private int whitelabelID { get; set; }

        [Display(Order = 2)]
        [DisplayName("Whitelabel")]
        [DisplayViewLength]
        public string Whitelabel
        {
            get => whitelabel;
           
        }

        private string whitelabel { get; set; }

        [Display(Order = 3)]
        [DisplayName("Product ID")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public int ProductId
        {
            get => data.ProductId;
           
        }

        [Display(Order = 4)]
        [DisplayName("Product name")]
        [DisplayViewLength]
        public string ProductName
        {
            get => data.ProductName;
            
        }

        [Display(Order = 5)]
        [DisplayName("Quantity")]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayViewLength]
        public int Quantity
        {
            // Quantity maps to the DTO's Units field.
            get => data.Units;
           
        }

        [Display(Order = 6)]
        [DisplayName("Average cost")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        public decimal AverageCost
        {
            get => data.AvgUnitValue;
            
        }

        [Display(Order = 7)]
        [DisplayName("Value")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        public decimal Value
        {
            // Read from TotalValue rather than computed as Quantity times AverageCost, so it need
            // not equal that product.
            get => data.TotalValue;
            
        }

        [Display(AutoGenerateField = false)]
        public bool IsExpandable
        {
            get => true;
        }

        [Display(AutoGenerateField = false)]
        public List<LocationCounter> LocationCounters
        {
            // Returns the live list, so callers can change it without going through
            // AddLocationCounter.
            get => locationCounters;
        }

        public void AddLocationCounter(int locationID, string locationName, int quantity)
        {
            // AvgUnitValue is read from the current Data on each call. Counters added before Data
            // is replaced were created with the earlier value.
            locationCounters.Add(new LocationCounter(locationID, locationName, quantity, data.AvgUnitValue));
        }
    }
}
