/*
 * Wraps one reference-function record as a grid row, backed by a DTO that the caller supplies or
 * that the parameterless constructor creates empty. Most properties read and write that DTO, while
 * ReferenceName and IdentityFunctionName live in fields of this class. Each setter stores only
 * differing values and calls NotifyPropertyChanged, which raises PropertyChanged and moves
 * ObjectState from Unchanged to Modified unless the name is excluded. The two display names are in
 * that exclusion list along with the state properties, so filling them in never flags the row.
 */
using SalesPricesSystem.Contracts.DTOs;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Layout;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace SalePricesWPF.Presentations
{
    public class SalePriceReferenceFunction: INotifyPropertyChanged
    {
        private SalePriceReferenceFunctionDTO data;
        private ObjectState objectState;

        public SalePriceReferenceFunction(SalePriceReferenceFunctionDTO salePriceReferenceFunction)
        {
            data = salePriceReferenceFunction;
        }
        /// <summary>
        /// Gives a new row its own empty DTO, so the DTO-backed getters and setters have an object
        /// to work on from the start.
        /// </summary>
        public SalePriceReferenceFunction()
        {
            data = new SalePriceReferenceFunctionDTO();
        }

        [Display(AutoGenerateField = false)]
        public SalePriceReferenceFunctionDTO Data
        {
            get { return this.data; }
            // Swapping the DTO is no edit, so the state is kept; every column is told to refresh.
            set
            {
                if (this.data != value)
                {
                    // The two name fields are not part of the DTO, so after a swap ReferenceName
                    // and IdentityFunctionName still hold the values set for the previous DTO.
                    this.data = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                }
            }
        }

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return this.objectState; }
            // Also raises ObjectStateImage, since that icon path is derived from the state. Both
            // names are excluded in NotifyPropertyChanged, so neither call re-enters this setter.
            set
            {
                if (this.objectState != value)
                {
                    this.objectState = value;
                    this.NotifyPropertyChanged("ObjectState");
                    this.NotifyPropertyChanged("ObjectStateImage");
                }
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                string path = "pack://application:,,,/WpfControls;component/Images/";
                switch (this.ObjectState)
                {
                    case ObjectState.Modified:
                        return path + "Modified.png";
                    case ObjectState.Added:
                        return path + "Added.png";
                    case ObjectState.Deleted:
                        return path + "Deleted.png";
                    default:
                        return null;
                }
            }
        }

        [DisplayAttribute(Order = 2)]
        [DisplayName("Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int Id
        {
            get
            {
                return this.data.Id;
            }
            set
            {
                if (this.data.Id != value)
                {
                    this.data.Id = value;
                    this.NotifyPropertyChanged("Id");
                }
            }
        }

        [DisplayName("reference Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int ReferenceId
        {
            get
            {
                return this.data.ReferenceId;
            }
            set
            {
                if (this.data.ReferenceId != value)
                {
                    this.data.ReferenceId = value;
                    this.NotifyPropertyChanged("ReferenceId");
                }
            }
        }


        /// <summary>
        /// Stored only in this object and excluded from edit tracking, so filling in the display
        /// name after loading leaves ObjectState as it was. ReadOnly(false) marks the column as
        /// editable.
        /// </summary>
        private string referenceName;
        [Display(Order = 3)]
        [DisplayName("Reference")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string ReferenceName
        {
            get
            {
                return this.referenceName;
            }
            set
            {
                if (this.referenceName != value)
                {
                    this.referenceName = value;
                    this.NotifyPropertyChanged("ReferenceName");
                }
            }
        }

        /// <summary>
        /// Changing this id marks an Unchanged row Modified, unlike changing IdentityFunctionName.
        /// </summary>
        [DisplayName("Identity Function Id")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(true)]
        public int IdentityFunction
        {
            get
            {
                return this.data.IdentityFunction;
            }
            set
            {
                if (this.data.IdentityFunction != value)
                {
                    this.data.IdentityFunction = value;
                    this.NotifyPropertyChanged("IdentityFunction");
                }
            }
        }

        private string identityFunctionName;
        [Display(Order = 4)]
        [DisplayName("Identity Function")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string IdentityFunctionName
        {
            get
            {
                return this.identityFunctionName;
            }
            set
            {
                if (this.identityFunctionName != value)
                {
                    this.identityFunctionName = value;
                    this.NotifyPropertyChanged("IdentityFunctionName");
                }
            }
        }

        [DisplayName("Created")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime Created
        {
            get
            {
                return this.data.Created;
            }
            set
            {
                if (this.data.Created != value)
                {
                    this.data.Created = value;
                    this.NotifyPropertyChanged("Created");
                }
            }
        }

        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string CreatedUser
        {
            get
            {
                return this.data.CreatedUser;
            }
            set
            {
                if (this.data.CreatedUser != value)
                {
                    this.data.CreatedUser = value;
                    this.NotifyPropertyChanged("CreatedUser");
                }
            }
        }

        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime LastEdit
        {
            get
            {
                return this.data.LastEdit;
            }
            set
            {
                if (this.data.LastEdit != value)
                {
                    this.data.LastEdit = value;
                    this.NotifyPropertyChanged("LastEdit");
                }
            }
        }

        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string LastEditUser
        {
            get
            {
                return this.data.LastEditUser;
            }
            set
            {
                if (this.data.LastEditUser != value)
                {
                    this.data.LastEditUser = value;
                    this.NotifyPropertyChanged("LastEditUser");
                }
            }
        }

        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // Compared with the history row, this list adds ReferenceName and
            // IdentityFunctionName. For example, a new ReferenceId on an Unchanged row raises
            // ReferenceId, then ObjectState and ObjectStateImage through the ObjectState setter.
            if (!new System.Collections.Generic.List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage", "IdentityFunctionName", "ReferenceName" }.Contains(propertyName) && this.ObjectState == ObjectState.Unchanged)
            {
                this.ObjectState = ObjectState.Modified;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
