/*
 * Describes the stock held at one location as a read-only row. The constructor stores the ID, name
 * and quantity, and computes Value once from the quantity and an average unit price. The getters
 * only return those fields. Their attributes set the column order, the captions, right alignment
 * and a two-decimal value format for a view that reads them.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using WpfControls.Attributes;

namespace Warehouse.Presentations
{
    public class LocationCounter
    {
        private int locationID;
        private string locationName;
        private int quantity;
        /// <summary>
        /// Fixed at construction: no setter or method recomputes it.
        /// </summary>
        private decimal value;

        public LocationCounter(int locationID, string locationName, int quantity, decimal averageUnitPrice)
        {
            this.locationID = locationID;
            this.locationName = locationName;
            this.quantity = quantity;
            // The multiplication runs in decimal, so quantity 3 at an average unit price of 2.50
            // gives a Value of 7.50.
            this.value = (decimal)quantity * averageUnitPrice;
        }

        [Display(Order = 1)]
        [DisplayName("Location ID")]
        [DisplayViewLength()]
        [DisplayAlignment(TextAlignment.Right)]
        public int LocationID
        {
            get
            {
                return locationID;
            }
        }

        [Display(Order = 2)]
        [DisplayName("Location")]
        [DisplayViewLength()]
        public string LocationName
        {
            get
            {
                return locationName;
            }
        }

        [Display(Order = 3)]
        [DisplayName("Quantity")]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayViewLength()]
        public int Quantity
        {
            get
            {
                return quantity;
            }
        }

        [Display(Order = 4)]
        [DisplayName("Value")]
        [DisplayViewLength()]
        [DisplayAlignment(TextAlignment.Right)]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        public decimal Value
        {
            get
            {
                return value;
            }
        }
    }
}
