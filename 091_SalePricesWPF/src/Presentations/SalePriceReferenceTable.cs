using SalesPricesSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Layout;

namespace SalePricesWPF.Presentations
{
    public class SalePriceReferenceTable : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing DTO; every data property below reads and writes this object, so replacing it
        /// through Data changes all of them at once.
        /// </summary>
        private SalePriceReferenceTableDTO data;
        /// <summary>
        /// Edit state of the row; it starts at the enum's default value, and NotifyPropertyChanged
        /// moves it to Modified only from Unchanged.
        /// </summary>
        private ObjectState objectState;

        /// <summary>
        /// Uses the given DTO as the backing store for all data properties.
        /// </summary>
        public SalePriceReferenceTable(SalePriceReferenceTableDTO salePriceReferenceTable)
        {
            this.data = salePriceReferenceTable;
        }

        /// <summary>
        /// Starts from a newly constructed DTO for a row whose fields are filled in by later
        /// setters.
        /// </summary>
        public SalePriceReferenceTable()
        {
            this.data = new SalePriceReferenceTableDTO();
        }

        /// <summary>
        /// Hidden from generated fields because it is the raw DTO, not a displayable column.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public SalePriceReferenceTableDTO Data
        {
            get
            {
                return this.data;
            }
            set
            {
                if (this.data != value)
                {
                    this.data = value;

                    // An empty property name tells WPF bindings that any property may have
                    // changed, so every bound field refreshes. It bypasses NotifyPropertyChanged,
                    // so swapping the DTO does not mark the row Modified.
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                }
            }
        }

        /// <summary>
        /// Hidden from generated fields; its visible form is ObjectStateImage.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return this.objectState;
            }
            set
            {
                if (this.objectState != value)
                {
                    this.objectState = value;

                    this.NotifyPropertyChanged();
                    // ObjectStateImage is computed from ObjectState and has no setter, so its
                    // change has to be announced here for the image to refresh.
                    this.NotifyPropertyChanged(nameof(this.ObjectStateImage));
                }
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                // Maps each edit state to a pack URI of an icon in the WpfControls assembly; the
                // map is rebuilt on every read.
                Dictionary<ObjectState, string> images = new Dictionary<ObjectState, string>
                {
                    {ObjectState.Modified, "pack://application:,,,/WpfControls;component/Images/Modified.png"},
                    {ObjectState.Added, "pack://application:,,,/WpfControls;component/Images/Added.png"},
                    {ObjectState.Deleted, "pack://application:,,,/WpfControls;component/Images/Deleted.png"}
                };

                // States without an entry, such as Unchanged, yield null.
                return images.ContainsKey(ObjectState) ? images[ObjectState] : null;
            }
        }

        /// <summary>
        /// Read-only in generated views, but a write through the setter still goes into the DTO and
        /// marks the row Modified.
        /// </summary>
        [Display(Order = 2)]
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
                // The same equality guard is in every data setter: assigning an equal value raises
                // no event and leaves ObjectState as it is.
                if (this.data.Id != value)
                {
                    this.data.Id = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [Display(Order = 3)]
        [DisplayName("Database Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string DatabaseName
        {
            get
            {
                return this.data.DatabaseName;
            }
            set
            {
                if (this.data.DatabaseName != value)
                {
                    this.data.DatabaseName = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [Display(Order = 4)]
        [DisplayName("Table Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string TableName
        {
            get
            {
                return this.data.TableName;
            }
            set
            {
                if (this.data.TableName != value)
                {
                    this.data.TableName = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [Display(Order = 5)]
        [DisplayName("Table Display Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string TableDisplayName
        {
            get
            {
                return this.data.TableDisplayName;
            }
            set
            {
                if (this.data.TableDisplayName != value)
                {
                    this.data.TableDisplayName = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [Display(Order = 6)]
        [DisplayName("Table Display Columns")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [ReadOnly(false)]
        public string TableDisplayColumns
        {
            get
            {
                return this.data.TableDisplayColumns;
            }
            set
            {
                if (this.data.TableDisplayColumns != value)
                {
                    this.data.TableDisplayColumns = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Audit fields have no Display order and are read-only in generated views; setting them in
        /// code still marks the row Modified like any other data property.
        /// </summary>
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("Created")]
        [ReadOnly(true)]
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
                    this.NotifyPropertyChanged();
                }
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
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
                    this.NotifyPropertyChanged();
                }
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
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
                    this.NotifyPropertyChanged();
                }
            }
        }

        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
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
                    this.NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Raised with a property name for single changes, and with an empty name when Data is
        /// replaced.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so TableName's setter passes
        /// "TableName". The event is raised before the state check, so listeners see the field
        /// change while ObjectState is still Unchanged.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Names whose change must not mark the row edited; without ObjectState here, assigning
            // Unchanged would at once be turned back into Modified.
            List<string> exceptionFields = new List<string>
            {
                "ObjectState",
                "IsExpanded",
                "ObjectStateImage",
                "EmployeeName"
            };

            if (!exceptionFields.Contains(propertyName))
            {
                // Only Unchanged is promoted; Added and Deleted rows keep their state when edited.
                // Editing TableName on an Unchanged row raises "TableName", then "ObjectState" and
                // "ObjectStateImage".
                if (this.ObjectState == ObjectState.Unchanged)
                {
                    this.ObjectState = ObjectState.Modified;
                }
            }
        }
    }
}
