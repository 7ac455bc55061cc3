using TaldeFen.Contracts;
using System.ComponentModel;
using System;
using GarvoMex.Models;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using WpfControls.Layout;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using System.Windows;

namespace GarvoMex.Presentations
{
    public class ZenranixProductMapping : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing DTO; every column property reads it without a null check, and the Data setter
        /// replaces it without raising any change event.
        /// </summary>
        private ProductMappingDTO data;
        [Display(AutoGenerateField=false)]
        public ProductMappingDTO Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        /// <summary>
        /// Starts Unchanged for every new wrapper, including the fresh ones the billing service
        /// builds from a saved or fetched DTO.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField=false)]
        public ObjectState ObjectState
        {
            get { return this.objectState; }
            set 
            { 
                // The equality check keeps a repeated assignment of the same state from raising
                // another event.
                if(this.objectState != value)
                {
                    this.objectState = value;
                    NotifyPropertyChanged();
                }
            }
        }

        [Display(Order = 1)]
        [ReadOnly(true)]
        public string ObjectStateImage
        {
            get
            {
                // Pack URI pointing into the WpfControls assembly's resource images.
                var sepbase = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Error:
                        return sepbase + "SymbolError.png";
                    // Every state except Error returns null, so only error rows get an icon path.
                    default:
                        return null;
                }
            }
        }
       
        [Display(Order = 2)]
        [ReadOnly(true)]
        [DisplayName("ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public int ID { get { return this.data.ID; } 
        }

        /// <summary>
        /// Setters write through to the DTO without raising PropertyChanged, so assigning these
        /// does not by itself mark the row Modified; ReadOnly(true) marks the column read-only for
        /// the grid even though a setter exists.
        /// </summary>
        [Display(Order = 3)]
        [ReadOnly(true)]
        [DisplayName("Whitelabel ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int WlOperatorID { get { return this.data.WlOperatorID; } 
            set { this.data.WlOperatorID = value; }
        }

        [Display(Order = 4)]
        [ReadOnly(true)]
        [DisplayName("Whitelabel")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string WlOperator { get { return this.data.WlOperatorName; } 
            set { this.data.WlOperatorName = value; }
        }
    

        [Display(Order = 5)]
        [ReadOnly(true)]
        [DisplayName("Description")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Description { get { return this.data.Description; } 
            set { this.data.Description = value; }
        }
    

        [Display(Order = 6)]
        [ReadOnly(true)]
        [DisplayName("Zenranix product identifier")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string ZenranixProductIdentifier { get { return this.data.ZenranixProductIdentifier; } 
            set { this.data.ZenranixProductIdentifier = value; }
        }

        [Display(Order = 7)]
        [ReadOnly(true)]
        [DisplayName("Product ID")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        [DisplayAlignment(TextAlignment.Right)]
        public int ProductID { get { return this.data.ProductID; } 
            set { this.data.ProductID = value; }
        }

        [Display(Order = 8)]
        [ReadOnly(true)]
        [DisplayName("Product")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Product { get { return this.data.ProductName; } 
            set { this.data.ProductName = value; }
        }
   
        /// <summary>
        /// The colons are quoted literals, but '/' is the culture's date separator in .NET, so the
        /// text can differ between machines; the layout is day, separator, month, a space,
        /// four-digit year, then 24-hour time.
        /// </summary>
        [Display(Order = 9)]
        [ReadOnly(true)]
        [DisplayName("Created")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string Created { get { return this.data.Created.ToString("dd/MM yyyy HH':'mm':'ss"); } 
        }

        [Display(Order = 10)]
        [ReadOnly(true)]
        [DisplayName("Created user")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string CreatedUser { get { return this.data.CreatedUser; } 
        }

        [Display(Order = 11)]
        [ReadOnly(true)]
        [DisplayName("Lastedit")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string LastEdit { get { return this.data.LastEdit.ToString("dd/MM yyyy HH':'mm':'ss"); } 
        }

        [Display(Order = 12)]
        [ReadOnly(true)]
        [DisplayName("Lastedit user")]
        [DisplayViewLength(UnitType = Telerik.Windows.Controls.GridViewLengthUnitType.Auto)]
        public string LastEditUser { get { return this.data.LastEditUser; } 
        }

    
        /// <summary>
        /// Stores the DTO as given; with no null check, a null DTO fails only when a column
        /// property is read.
        /// </summary>
        public ZenranixProductMapping (ProductMappingDTO data)
        {
            this.data = data;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name when the argument is
        /// omitted.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // Copying the delegate to a local keeps a handler removed between the check and the
            // call from causing a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
            // Changes to these names never mark the object Modified. Example: a call for
            // "Description" while Unchanged raises the event, then sets ObjectState to Modified;
            // that setter stores the value first and calls back with "ObjectState", which is
            // exempt and no longer Unchanged, so it stops there.
            var properties = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" };
            if (!properties.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
