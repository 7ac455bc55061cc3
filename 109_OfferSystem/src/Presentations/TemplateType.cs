/*
 * Holds one template type row for a Telerik grid and records whether it has been edited. Each
 * setter skips equal values, stores the new one and calls NotifyPropertyChanged. That method
 * raises PropertyChanged and, for any non-skipped name, moves an Unchanged row to Modified through
 * the ObjectState setter. The ObjectState setter then raises notices for ObjectState and
 * ObjectStateImage, so the status icon follows the state.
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
    /// Template type record. Name and Description are editable in the grid. Any change to a
    /// non-skipped property marks an Unchanged record Modified, while Added and Deleted stay as they
    /// are.
    /// </summary>
    public class TemplateType : INotifyPropertyChanged
    {
        /// <summary>
        /// Hidden from generated columns and shown through ObjectStateImage. Callers can set it
        /// directly to mark rows Added or Deleted, or reset them to Unchanged.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                // Returns early on an equal state, so no notices go out and nothing recurses.
                if (objectState == value)
                    return;

                objectState = value;
                // Both names are skipped in NotifyPropertyChanged, so these calls only inform
                // listeners and never change the state again.
                NotifyPropertyChanged("ObjectState");
                NotifyPropertyChanged("ObjectStateImage");
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Gives the status icon as a pack URI into WpfControls. Unchanged and any state not
            // listed return null, meaning no icon.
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




        /// <summary>
        /// Hidden and read-only in the grid; a change from code still marks an Unchanged row
        /// Modified.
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
        [Display(Order = 2)]
        [DisplayName("Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;

                id = value;
                NotifyPropertyChanged("Id");
            }
        }
        /// <summary>
        /// ReadOnly(false) leaves this column editable. Committing different text marks an
        /// Unchanged row Modified, while committing the same text returns early and leaves the
        /// state alone.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Name")]
        [DisplayViewLength]
        [ReadOnly(false)]
        public string Name
        {
            get { return name; }
            set
            {
                if (name == value)
                    return;

                name = value;
                NotifyPropertyChanged("Name");
            }
        }
        /// <summary>
        /// Editable like Name. String == compares contents, so re-entering identical text counts as
        /// no change.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Description")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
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
        /// <summary>
        /// Separate from the displayed OfferTypeName; setting the id does not update the name, or
        /// the reverse.
        /// </summary>
        [DisplayName("Offer Type Id")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int OfferTypeId
        {
            get { return offerTypeId; }
            set
            {
                if (offerTypeId == value)
                    return;

                offerTypeId = value;
                NotifyPropertyChanged("OfferTypeId");
            }
        }
        [Display(Order = 5)]
        [DisplayName("Offer Type")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public string OfferTypeName
        {
            get { return offerTypeName; }
            set
            {
                if (offerTypeName == value)
                    return;

                offerTypeName = value;
                NotifyPropertyChanged("OfferTypeName");
            }
        }
        /// <summary>
        /// Shown under the label Position and read-only in the grid, so changes come from code.
        /// Each change still marks an Unchanged row Modified.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Position")]
        [DisplayViewLength]
        [ReadOnly(true)]
        public int SortBy
        {
            get { return sortBy; }
            set
            {
                if (sortBy == value)
                    return;

                sortBy = value;
                NotifyPropertyChanged("SortBy");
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
                // Audit setters mark the row too when assigned from code.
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
        /// Any name not on the skip list, including an empty string, marks an Unchanged row
        /// Modified. The property's own notice is raised before the state changes.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // ObjectState must stay in this list. Otherwise setting it to Unchanged would trigger
            // its own notice and flip it back to Modified.
            var skip = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage" };

            // Only Unchanged moves to Modified, so Added and Deleted are kept through later edits.
            if (!skip.Contains(propertyName) &&
                ObjectState == ObjectState.Unchanged)
                ObjectState = ObjectState.Modified;
        }

        /// <summary>
        /// Raised once per changed property, then for ObjectState and ObjectStateImage when the row
        /// becomes Modified.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// A new instance starts Unchanged and therefore shows no icon.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        /// <summary>
        /// Value fields start at their defaults, which are 0, null or DateTime.MinValue, until the
        /// setters assign them.
        /// </summary>
        private int wlOperatorId;
        private int id;
        private string name;
        private string description;
        private int offerTypeId;
        private string offerTypeName;
        private int sortBy;
        private DateTime created;
        private string createdUser;
        private DateTime lastEdit;
        private string lastEditUser;
    }
}
