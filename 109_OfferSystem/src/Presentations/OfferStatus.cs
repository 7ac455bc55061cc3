/*
 * Represents an offer status as an editable grid row that tracks whether it has changed. Setters
 * store only values that differ and report them through NotifyPropertyChanged, which raises
 * PropertyChanged and then moves an Unchanged record to Modified. The ObjectState setter notifies
 * ObjectState and ObjectStateImage, both names that skip promotion, so the icon refreshes without
 * recursion. Name, Description and LockFile are the user-editable columns, while Id and the audit
 * fields are read-only in the grid.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;

namespace OfferSystem.Presentations {
    public class OfferStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// Hidden column; a new instance starts Unchanged from the field initializer. The early
        /// return in the setter keeps repeated equal assignments silent.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public WpfControls.Layout.ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged(nameof(ObjectState));
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }
        WpfControls.Layout.ObjectState objectState = WpfControls.Layout.ObjectState.Unchanged;

        /// <summary>
        /// Null for Unchanged or any unlisted state leaves the icon cell empty.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // There is no backing field: the value is derived from ObjectState on each read. For
            // example, Added gives the pack prefix followed by Added.png.
            get
            {
                string s = "pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case WpfControls.Layout.ObjectState.Modified:
                        return s + "Modified.png";
                    case WpfControls.Layout.ObjectState.Added:
                        return s + "Added.png";
                    case WpfControls.Layout.ObjectState.Deleted:
                        return s + "Deleted.png";
                }
                return null;
            }
        }

        [Display(Order = 2)]
        [DisplayName("Id")]
        [WpfControls.Attributes.DisplayViewLength()]
        [ReadOnly(true)]
        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                // An equal Id raises nothing. A differing one notifies and, on an Unchanged
                // record, also triggers the ObjectState and ObjectStateImage notifications.
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(nameof(Id));
                }
            }
        }
        int id;

        /// <summary>
        /// ReadOnly(false) lets the grid edit Name explicitly. A user edit from "A" to "B" marks an
        /// Unchanged record Modified.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Name")]
        [WpfControls.Attributes.DisplayViewLength()]
        [ReadOnly(false)]
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                if (name != value)
                {
                    name = value;
                    NotifyPropertyChanged(nameof(Name));
                }
            }
        }
        string name;

        /// <summary>
        /// Description is the only column here given a unit type, SizeToHeader, in its
        /// DisplayViewLength attribute; the other columns use the attribute's defaults.
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Description")]
        [WpfControls.Attributes.DisplayViewLength(UnitType = GridViewLengthUnitType.SizeToHeader)]
        [ReadOnly(false)]
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                if (description != value)
                {
                    description = value;
                    NotifyPropertyChanged(nameof(Description));
                }
            }
        }
        string description;

        /// <summary>
        /// LockFile is an editable bool. Toggling it from false to true marks an Unchanged status
        /// Modified, and toggling it back does not restore Unchanged, because state only ever moves
        /// forward here.
        /// </summary>
        [Display(Order = 5)]
        [DisplayName("Lock File")]
        [WpfControls.Attributes.DisplayViewLength()]
        [ReadOnly(false)]
        public bool LockFile
        {
            get
            {
                return lockFile;
            }

            set
            {
                if (lockFile != value)
                {
                    lockFile = value;
                    NotifyPropertyChanged(nameof(LockFile));
                }
            }
        }
        bool lockFile;

        /// <summary>
        /// Audit fields are read-only in the grid, but setting them in code still marks the record
        /// Modified when it was Unchanged.
        /// </summary>
        [WpfControls.Attributes.DisplayViewLength()]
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
                if (created != value)
                {
                    created = value;
                    NotifyPropertyChanged(nameof(Created));
                }
            }
        }
        DateTime created;

        [WpfControls.Attributes.DisplayViewLength()]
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
                if (createdUser != value)
                {
                    createdUser = value;
                    NotifyPropertyChanged(nameof(CreatedUser));
                }
            }
        }
        string createdUser;

        [WpfControls.Attributes.DisplayViewLength()]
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
                if (lastEdit != value)
                {
                    lastEdit = value;
                    NotifyPropertyChanged(nameof(LastEdit));
                }
            }
        }
        DateTime lastEdit;

        [WpfControls.Attributes.DisplayViewLength()]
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
                if (lastEditUser != value)
                {
                    lastEditUser = value;
                    NotifyPropertyChanged(nameof(LastEditUser));
                }
            }
        }
        string lastEditUser;

        /// <summary>
        /// Subscribers receive each changed name. With none attached, ?. skips the call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged first, so handlers still see the old ObjectState, then promotes
        /// Unchanged to Modified unless the name is ObjectState, ObjectStateImage or IsExpanded.
        /// CallerMemberName fills in the name when a member calls it with no argument, though every
        /// call in this class passes nameof explicitly.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            var ignores = new System.Collections.Generic.List<string> {
                nameof(ObjectState),
                nameof(WpfControls.Layout.IExpandData.IsExpanded),
                nameof(ObjectStateImage)
            };
            // Only Unchanged moves to Modified; Added and Deleted are kept.
            if (!ignores.Contains(propertyName))
                if (ObjectState == WpfControls.Layout.ObjectState.Unchanged)
                    ObjectState = WpfControls.Layout.ObjectState.Modified;
        }
    }
}
