/*
 * Wraps a SalePriceDTO as a bindable grid row. Most properties read and write straight through to
 * the DTO, while the four display names live only on this wrapper. Attributes on each property
 * decide whether a column is generated, its order, header, width mode, date format and whether it
 * is editable. Every setter skips equal values and otherwise calls NotifyPropertyChanged, which
 * raises PropertyChanged and moves an Unchanged row to Modified so the row shows the modified
 * icon. Added and Deleted rows keep their state through edits, and replacing Data refreshes every
 * column without touching the state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Layout;
using SalesPricesSystem.Contracts.DTOs;

#pragma warning disable CA1416

namespace SalePricesWPF.Presentations
{
    /// <summary>
    /// SalePriceService builds one of these per returned DTO, so a freshly loaded row has null
    /// names and ObjectState at its enum default until the caller sets them.
    /// </summary>
    public class SalePrice : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing DTO. SalePriceService sends this object, not the wrapper, to the client on
        /// create and update.
        /// </summary>
        private SalePriceDTO data;
        /// <summary>
        /// Neither constructor sets this, so it holds the enum's default value until something
        /// assigns it.
        /// </summary>
        private ObjectState objectState;
        /// <summary>
        /// These names are not stored in data, so editing them marks the row Modified but changes
        /// nothing that SalePriceService passes to the client.
        /// </summary>
        private string companyName;
        private string companyGroupName;
        private string salespriceReferenceTableName;
        private string salespriceReferenceTableReferenceName;

        /// <summary>
        /// Keeps the caller's DTO reference, so edits made through the properties change that same
        /// object. data must be non-null because every mapped getter reads through it.
        /// </summary>
        public SalePrice(SalePriceDTO data)
        {
            this.data = data;
        }

        /// <summary>
        /// Gives a new row an empty DTO, so the mapped setters have an object to write into.
        /// </summary>
        public SalePrice()
        {
            this.data = new SalePriceDTO();
        }

        [Display(AutoGenerateField = false)]
        public SalePriceDTO Data
        {
            get { return data; }
            set
            {
                if (data == value) return;
                data = value;
                // Replacing Data is no edit, so the state is kept; every column is told to refresh.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                // This guard matters because NotifyPropertyChanged assigns this property when it
                // marks a row Modified. Without it, repeat assignments would raise events again.
                if (objectState == value) return;
                objectState = value;
                // Both names are in NotifyPropertyChanged's exclusion list, so these calls only
                // raise events and never re-run the Unchanged-to-Modified check.
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Pack URI into the WpfControls assembly's Images folder, where the state picks
                // the file. For example, Added yields .../Images/Added.png.
                string imagePath = "pack://application:,,,/WpfControls;component/Images/";

                switch (ObjectState)
                {
                    case ObjectState.Modified: return imagePath + "Modified.png";
                    case ObjectState.Added: return imagePath + "Added.png";
                    case ObjectState.Deleted: return imagePath + "Deleted.png";
                    // Unchanged and any other state give null, so the column shows no icon.
                    default: return null;
                }
            }
        }
        
        /// <summary>
        /// ReadOnly(true) marks the column as not editable, but the setter is public and still
        /// moves an Unchanged row to Modified when code assigns a new Id.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public Int32 Id
        {
            get
            {
                return data.Id;
            }
            set
            {
                // Every mapped setter follows this pattern: compare with the DTO value and return
                // if equal, so a no-op write by a binding does not dirty the row; otherwise store
                // the value and notify.
                if (data.Id == value) return;
                data.Id = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// No column is generated for this property, yet a change still passes through
        /// NotifyPropertyChanged and marks the row Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public Int32 WLOperatorId
        {
            get
            {
                return data.WLOperatorId;
            }
            set
            {
                if (data.WLOperatorId == value) return;
                data.WLOperatorId = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// With a nullable id, null compares equal to null, so writing null over null raises
        /// nothing and leaves the state alone.
        /// </summary>
        [DisplayName("Company Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public Int32? CompanyId
        {
            get
            {
                return data.CompanyId;
            }
            set
            {
                if (data.CompanyId == value) return;
                data.CompanyId = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// Editable in the grid, but the text lives only in companyName, so an edit flags the row
        /// Modified without changing any DTO value.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Company")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
            
        public string CompanyName
        {
            get
            {
            return companyName;
            }
            set
            {
            if (companyName == value) return;
            companyName = value;
            NotifyPropertyChanged();
            }
        }
                
        
        [DisplayName("Company Group Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public Int32? CompanyGroupId
        {
            get
            {
                return data.CompanyGroupId;
            }
            set
            {
                if (data.CompanyGroupId == value) return;
                data.CompanyGroupId = value;
                NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 4)]
        [DisplayName("Company Group")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
            
        public string CompanyGroupName
        {
            get
            {
            return companyGroupName;
            }
            set
            {
            if (companyGroupName == value) return;
            companyGroupName = value;
            NotifyPropertyChanged();
            }
        }
                
        
        [DisplayName("Salesprice Reference Table Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public Int32 SalespriceReferenceTableId
        {
            get
            {
                return data.SalespriceReferenceTableId;
            }
            set
            {
                if (data.SalespriceReferenceTableId == value) return;
                data.SalespriceReferenceTableId = value;
                NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 5)]
        [DisplayName("Table Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
            
        public string SalespriceReferenceTableName
        {
            get
            {
            return salespriceReferenceTableName;
            }
            set
            {
            if (salespriceReferenceTableName == value) return;
            salespriceReferenceTableName = value;
            NotifyPropertyChanged();
            }
        }
                
        
        [DisplayName("Salesprice Reference Table Reference Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public Int32 SalespriceReferenceTableReferenceId
        {
            get
            {
                return data.SalespriceReferenceTableReferenceId;
            }
            set
            {
                if (data.SalespriceReferenceTableReferenceId == value) return;
                data.SalespriceReferenceTableReferenceId = value;
                NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 6)]
        [DisplayName("Reference Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
            
        public string SalespriceReferenceTableReferenceName
        {
            get
            {
            return salespriceReferenceTableReferenceName;
            }
            set
            {
            if (salespriceReferenceTableReferenceName == value) return;
            salespriceReferenceTableReferenceName = value;
            NotifyPropertyChanged();
            }
        }
                
        
        /// <summary>
        /// Decimal equality ignores scale, so writing 10.00 over 10.0 counts as equal and does not
        /// mark the row Modified.
        /// </summary>
        [Display(Order = 7)]
        [DisplayName("Price")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public Decimal? Price
        {
            get
            {
                return data.Price;
            }
            set
            {
                if (data.Price == value) return;
                data.Price = value;
                NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 8)]
        [DisplayName("Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public Decimal? Discount
        {
            get
            {
                return data.Discount;
            }
            set
            {
                if (data.Discount == value) return;
                data.Discount = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// Null, true and false are three distinct values here, so switching null to false counts
        /// as a change.
        /// </summary>
        [Display(Order = 9)]
        [DisplayName("Is Percentage Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public Boolean? IsPercentageDiscount
        {
            get
            {
                return data.IsPercentageDiscount;
            }
            set
            {
                if (data.IsPercentageDiscount == value) return;
                data.IsPercentageDiscount = value;
                NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 10)]
        [DisplayName("Monthly Fee")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public Decimal? MonthlyFee
        {
            get
            {
                return data.MonthlyFee;
            }
            set
            {
                if (data.MonthlyFee == value) return;
                data.MonthlyFee = value;
                NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 11)]
        [DisplayName("Monthly Fee Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public Decimal? MonthlyFeeDiscount
        {
            get
            {
                return data.MonthlyFeeDiscount;
            }
            set
            {
                if (data.MonthlyFeeDiscount == value) return;
                data.MonthlyFeeDiscount = value;
                NotifyPropertyChanged();
            }
        }
        
        [Display(Order = 12)]
        [DisplayName("Is Percentage Monthly Fee Discount")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public Boolean? IsPercentageMonthlyFeeDiscount
        {
            get
            {
                return data.IsPercentageMonthlyFeeDiscount;
            }
            set
            {
                if (data.IsPercentageMonthlyFeeDiscount == value) return;
                data.IsPercentageMonthlyFeeDiscount = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// Shown as day-month-year only. Any time part stays in the DTO and still counts in the
        /// guard, so changing only the time marks the row Modified.
        /// </summary>
        [Display(Order = 13)]
        [DisplayDataFormat(Format = "dd-MM-yyyy")]
        [DisplayName("Valid From")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public DateTime ValidFrom
        {
            get
            {
                return data.ValidFrom;
            }
            set
            {
                if (data.ValidFrom == value) return;
                data.ValidFrom = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 14)]
        [DisplayDataFormat(Format = "dd-MM-yyyy")]
        [DisplayName("Valid To")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public DateTime? ValidTo
        {
            get
            {
                return data.ValidTo;
            }
            set
            {
                if (data.ValidTo == value) return;
                data.ValidTo = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// Strings compare by value, but null and empty differ, so clearing a null note to an empty
        /// string marks the row Modified.
        /// </summary>
        [Display(Order = 15)]
        [DisplayName("Note")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
        public String Note
        {
            get
            {
                return data.Note;
            }
            set
            {
                if (data.Note == value) return;
                data.Note = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// The audit properties have only getters. They change only when Data is replaced and never
        /// mark the row Modified.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get
            {
                return data.Created;
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public String CreatedUser
        {
            get
            {
                return data.CreatedUser;
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get
            {
                return data.LastEdit;
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public String LastEditUser
        {
            get
            {
                return data.LastEditUser;
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters pass no argument. An
        /// explicit call without a name sends the empty string, which asks bindings to refresh
        /// everything and, because that name is not in the list below, also dirties an Unchanged
        /// row.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The event is raised before the state check. Listeners therefore see the property
            // change first, followed by a separate ObjectState change if the row becomes Modified.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // ObjectState must stay in this list; otherwise setting a row back to Unchanged would
            // raise a notification here that immediately turns it to Modified again.
            if (!new List<string> { "ObjectState", "IsExpanded", "ObjectStateImage" , "EmployeeName"}.Contains(propertyName))
            {
                // Only Unchanged moves to Modified. Editing Price on an Added row leaves it Added,
                // with Added.png as its icon.
                if (ObjectState == ObjectState.Unchanged)
                {
                    ObjectState = ObjectState.Modified;
                }
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
