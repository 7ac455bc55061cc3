/*
 * Represents an offer type as an editable grid row that tracks whether it has changed. Setters
 * store only values that differ and report them to NotifyPropertyChanged, which raises
 * PropertyChanged and then moves an Unchanged record to Modified. The ObjectState setter notifies
 * ObjectState and ObjectStateImage, names that never promote, so the icon column refreshes without
 * recursion. Name and Description are the user-editable columns, while Id and the four audit
 * fields are read-only in the grid.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;

namespace OfferSystem.Presentations {
    public class OfferType : INotifyPropertyChanged
    {
        /// <summary>
        /// Hidden from generated columns. A new instance starts Unchanged from the field
        /// initializer, and an equal assignment returns before any event.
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
        /// Order 1 places the state icon first among the ordered columns; null hides the icon for
        /// Unchanged.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Nothing is stored: the path is rebuilt from ObjectState on each read. For example,
            // Deleted yields the pack prefix followed by Deleted.png.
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
                // Assigning the current Id again is a no-op. A different value notifies and, on an
                // Unchanged record, moves it to Modified, even though the grid can't edit Id.
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged(nameof(Id));
                }
            }
        }
        int id;

        /// <summary>
        /// ReadOnly(false) lets the grid edit Name explicitly. Renaming an Unchanged type marks it
        /// Modified, and renaming it back does not restore Unchanged.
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
        /// Description alone passes SizeToHeader as the unit type to DisplayViewLength; the other
        /// columns use the attribute's defaults.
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
        /// The audit columns carry no Display Order. DateTime != compares ticks only, so a value
        /// that differs only in Kind raises nothing and leaves the state alone.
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
        /// Subscribers get each changed name, then the ObjectState and ObjectStateImage names when
        /// promotion happens. With no subscriber, ?. skips the call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event fires before any state change, so handlers still read the old ObjectState. The
        /// names ObjectState, ObjectStateImage and IsExpanded only notify, while any other name,
        /// including an empty one passed to this public method, can promote the record.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            var ignores = new System.Collections.Generic.List<string> {
                nameof(ObjectState),
                nameof(WpfControls.Layout.IExpandData.IsExpanded),
                nameof(ObjectStateImage)
            };
            // Only Unchanged is promoted, so Added and Deleted survive later edits.
            if (!ignores.Contains(propertyName))
                if (ObjectState == WpfControls.Layout.ObjectState.Unchanged)
                    ObjectState = WpfControls.Layout.ObjectState.Modified;
        }
    }
}
