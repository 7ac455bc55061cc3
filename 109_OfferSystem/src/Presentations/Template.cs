/*
 * Holds one template row for a Telerik grid and tracks whether it has been edited. Each property
 * setter ignores a value equal to the current one, stores a new one and calls
 * NotifyPropertyChanged with the property's name. That method raises PropertyChanged first. Then,
 * if the row is Unchanged and the name is not on its skip list, it sets ObjectState to Modified.
 * The ObjectState setter in turn raises notices for ObjectState and ObjectStateImage, so a bound
 * status icon refreshes. The Display, DisplayName, ReadOnly and DisplayViewLength attributes
 * describe how each property is presented as a grid column.
 */
using Telerik.Windows.Controls.Navigation;
using WpfControls.Layout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using WpfControls.Attributes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Runtime.CompilerServices;

namespace OfferSystem.Presentations
{
    /// <summary>
    /// Editable template record for grids. Any change to a non-skipped property moves an Unchanged
    /// record to Modified; New and Deleted records keep their state.
    /// </summary>
    public class Template : INotifyPropertyChanged
    {


        /// <summary>
        /// Hidden from generated columns; the state is shown through ObjectStateImage instead. The
        /// public setter lets callers mark a row Added or Deleted, or reset it to Unchanged.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                // An equal value returns early, so re-setting the current state raises nothing.
                if (objectState == value)
                    return;

                objectState = value;
                // Both names are on the skip list in NotifyPropertyChanged, so these two notices
                // never change the state again and the nested call stops after one level.
                // ObjectStateImage has no setter, so this second notice is the only thing that
                // tells bindings the icon changed.
                NotifyPropertyChanged("ObjectState");
                NotifyPropertyChanged("ObjectStateImage");
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Gives the status icon as a pack URI into the WpfControls assembly. Unchanged and
            // any other state return null, so no icon is shown.
            get
            {
                var path = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified: return path + "Modified.png";
                    case ObjectState.Added: return path + "Added.png";
                    case ObjectState.Deleted: return path + "Deleted.png";
                    default: return null;
                }
            }
        }




        /*Model Entity Display names*/
        [Display(Order = 2)]
        [DisplayName("Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                // Every setter in this class follows this pattern. An equal value returns before
                // any notice, so assigning the current value never marks the row Modified. For
                // example, setting Id to 5 on an Unchanged row whose Id is 5 leaves it Unchanged,
                // while setting it to 6 raises Id and then moves the row to Modified.
                if (id == value)
                    return;

                id = value;
                NotifyPropertyChanged("Id");
            }
        }
        /// <summary>
        /// Hidden and read-only in the grid, but setting it from code still marks an Unchanged row
        /// Modified like any other non-skipped property.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int WLOperatorId
        {
            get { return wlOperatorId; }
            set
            {
                if (wlOperatorId == value)
                    return;

                wlOperatorId = value;
                NotifyPropertyChanged("WLOperatorId");
            }
        }
        [DisplayName("File Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int FileId
        {
            get { return fileId; }
            set
            {
                if (fileId == value)
                    return;

                fileId = value;
                NotifyPropertyChanged("FileId");
            }
        }
        [Display(Order = 3)]
        [DisplayName("Name")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set
            {
                // String == compares contents, so an equal string from another source counts as no
                // change; two nulls are also equal.
                if (name == value)
                    return;

                name = value;
                NotifyPropertyChanged("Name");
            }
        }
        /// <summary>
        /// Passes Telerik's SizeToHeader unit to DisplayViewLength, where most other columns here
        /// use the attribute's default.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Description")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string Description
        {
            get { return description; }
            set
            {
                if (description == value)
                    return;

                description = value;
                NotifyPropertyChanged("Description");
            }
        }
        [DisplayName("File Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string FileName
        {
            get { return fileName; }
            set
            {
                if (fileName == value)
                    return;

                fileName = value;
                NotifyPropertyChanged("FileName");
            }
        }
        [DisplayName("Content Type")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(true)]
        public string ContentType
        {
            get { return contentType; }
            set
            {
                if (contentType == value)
                    return;

                contentType = value;
                NotifyPropertyChanged("ContentType");
            }
        }
        [Display(Order = 7)]
        [DisplayName("Thumbnail")]
        [ReadOnly(true)]
        public byte[] Thumbnail
        {
            get { return thumbnail; }
            set
            {
                // Arrays compare by reference here. A new array with the same bytes still counts
                // as a change, while writing into the current array raises no notice at all.
                if (thumbnail == value)
                    return;

                thumbnail = value;
                NotifyPropertyChanged("Thumbnail");
            }
        }
        [Display(Order = 5)]
        [DisplayName("Is Default")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public bool IsDefault
        {
            get { return isDefault; }
            set
            {
                if (isDefault == value)
                    return;

                isDefault = value;
                NotifyPropertyChanged("IsDefault");
            }
        }
        [Display(Order = 6)]
        [DisplayName("Lock Template")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public bool LockTemplate
        {
            get { return lockTemplate; }
            set
            {
                if (lockTemplate == value)
                    return;

                lockTemplate = value;
                NotifyPropertyChanged("LockTemplate");
            }
        }




        /// <summary>
        /// The property is named TomeStone and labelled Tombstone. The notice below uses the
        /// property name, which is what bindings match on.
        /// </summary>
        [Display(Order = 8)]
        [DisplayViewLength]
        [DisplayName("Tombstone")]
        [ReadOnly(true)]
        public DateTime? TomeStone
        {
            get { return tombStone; }
            set
            {
                // Lifted comparison on DateTime?: two nulls are equal and return early, while null
                // against a date counts as a change.
                if (tombStone == value)
                    return;

                tombStone = value;
                NotifyPropertyChanged("TomeStone");

            }
        }

        [Display(Order = 9)]
        [DisplayName("Max Pages")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int? MaxPageAmount
        {
            get { return maxPageAmount; }
            set
            {
                if (maxPageAmount == value)
                    return;

                maxPageAmount = value;
                NotifyPropertyChanged("MaxPageAmount");
            }
        }
        [Display(Order = 10)]
        [DisplayName("Template Type")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public string TemplateTypeName
        {
            get { return templateTypeName; }
            set
            {
                if (templateTypeName == value)
                    return;

                templateTypeName = value;
                NotifyPropertyChanged("TemplateTypeName");
            }
        }
        /// <summary>
        /// Hidden key beside the displayed TemplateTypeName. The two are separate fields and
        /// setting one leaves the other as it is.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int TemplateTypeId
        {
            get { return templateTypeId; }
            set
            {
                if (templateTypeId == value)
                    return;

                templateTypeId = value;
                NotifyPropertyChanged("TemplateTypeId");
            }
        }
        /// <summary>
        /// Only replacing the whole list marks this row. Adding, removing or editing items in the
        /// current list raises nothing here. This class also does not listen to the child rows'
        /// PropertyChanged, so their state changes leave this row's state untouched.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public List<TemplateProductGroup> ProductGroups
        {
            get { return productGroups; }
            set
            {
                if (productGroups == value)
                    return;

                productGroups = value;
                NotifyPropertyChanged("ProductGroups");
            }
        }
        [DisplayViewLength]
        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get
            {
                return created;
            }

            set
            {
                // Audit fields like this are read-only in the grid, but when set from code they
                // also move an Unchanged row to Modified.
                if (created == value)
                    return;

                created = value;
                NotifyPropertyChanged("Created");
            }
        }
        [DisplayViewLength]
        [DisplayName("CreatedUser")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get
            {
                return createdUser;
            }

            set
            {
                if (createdUser == value)
                    return;

                createdUser = value;
                NotifyPropertyChanged("CreatedUser");
            }
        }
        [DisplayViewLength]
        [DisplayName("LastEdit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get
            {
                return lastEdit;
            }

            set
            {
                if (lastEdit == value)
                    return;

                lastEdit = value;
                NotifyPropertyChanged("LastEdit");
            }
        }
        [DisplayViewLength]
        [DisplayName("LastEditUser")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get
            {
                return lastEditUser;
            }

            set
            {
                if (lastEditUser == value)
                    return;

                lastEditUser = value;
                NotifyPropertyChanged("LastEditUser");
            }
        }






        /// <summary>
        /// Public, so callers can raise a notice for any name. Any name not on the skip list,
        /// including an empty string, also marks an Unchanged row Modified. CallerMemberName only
        /// fills in a name when no argument is passed; the setters here always pass theirs.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The property's own notice goes out before any state change. A listener sees Name,
            // then ObjectState and ObjectStateImage, and inside the Name handler ObjectState still
            // reads Unchanged.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // ObjectState must stay in this list. Otherwise setting ObjectState to Unchanged
            // would be flipped straight back to Modified by its own notice.
            var skip = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" };

            // Only Unchanged moves to Modified, so Added and Deleted survive later edits.
            if (!skip.Contains(propertyName) &&
                ObjectState == ObjectState.Unchanged)
                ObjectState = ObjectState.Modified;
        }

        /// <summary>
        /// Raised once per changed property. When that change moves the row to Modified, it is also
        /// raised once each for ObjectState and ObjectStateImage.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// A fresh instance starts Unchanged, so it shows no status icon until changed.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        private int id;
        private int wlOperatorId;
        private int fileId;
        private string name;
        private string description;
        private string fileName;
        private string contentType;
        private byte[] thumbnail;
        private bool isDefault;
        private bool lockTemplate;
        private DateTime? tombStone;
        private int? maxPageAmount;
        private string templateTypeName;
        private int templateTypeId;
        /// <summary>
        /// Starts null, and nothing here creates a list, so ProductGroups stays null until
        /// assigned.
        /// </summary>
        private List<TemplateProductGroup> productGroups;
        private DateTime created;
        private string createdUser;
        private DateTime lastEdit;
        private string lastEditUser;
    }
}
