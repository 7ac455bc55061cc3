/*
 * Bindable grid row model for a financing partner, whose columns are described by Display,
 * DisplayName and ReadOnly attributes. Each data setter ignores an equal value, stores the new one
 * and calls NotifyPropertyChanged. That method raises PropertyChanged and may then mark the row
 * Modified. The ObjectState setter also refreshes ObjectStateImage, whose setter ignores the value
 * it is given and picks an image pack URI from the current ObjectState. DisplayName is computed
 * from Name and Closed and raises no notification of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using WpfControls.Layout;

namespace CustomerContracts.Model
{
    /// <summary>
    /// Grid row for a financing partner that tracks its own edit state: any notified change to a
    /// data property while the state is Unchanged flips it to Modified.
    /// </summary>
    public class FinancingPartner: INotifyPropertyChanged
    {
        private string objectStateImage;
        private int id;
        private int wlOperatorId;
        private string name;
        private DateTime? closed;
        private DateTime created;
        private string createdUser;
        private DateTime lastEdit;
        private string lastEditUser;
        private decimal finacingRate;

        #region Web Layout Framework

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get => objectState;
            set
            {
                if (objectState == value) return;
                objectState = value;
                // Must follow the assignment above: the image setter ignores this string and reads
                // objectState, so swapping the two lines would show the previous state's image.
                ObjectStateImage = value.ToString();
                // Raised as "ObjectState", which NotifyPropertyChanged skips, so changing the
                // state never marks the row Modified by itself.
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get => objectStateImage;
            set
            {
                // Switches on ObjectState, not on value; for example Added yields the Added.png
                // pack URI, while Unchanged or any unlisted state yields null.
                switch (ObjectState)
                {
                    case ObjectState.Modified :
                        objectStateImage = @"pack://application:,,,/WpfControls;component/Images/" + "Modified.png";
                        break;
                    case ObjectState.Added :
                        objectStateImage = @"pack://application:,,,/WpfControls;component/Images/" + "Added.png";
                        break;
                    case ObjectState.Deleted :
                        objectStateImage = @"pack://application:,,,/WpfControls;component/Images/" + "Deleted.png";
                        break;
                    default:
                        objectStateImage = null;
                        break;
                }

                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Declared here rather than with the other fields; starts as Unchanged so the first
        /// property change marks the row Modified.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        #endregion

        [Display(Order = 2)]
        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set
            {
                // As with every data setter, a changed Id on an Unchanged row marks it Modified,
                // so a newly filled instance is Modified until its state is reset, as LoadData in
                // the list view does.
                if (id == value)
                {
                    return;
                }

                id = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public int WlOperatorId
        {
            get => wlOperatorId;
            set
            {
                if (wlOperatorId == value)
                {
                    return;
                }

                wlOperatorId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Name")]
        [ReadOnly(false)]
        public string Name
        {
            get => name;
            set
            {
                if (name == value)
                {
                    return;
                }

                name = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public string DisplayName
        {
            get
            {
                // Appends " *" whenever Closed has a value; for example Name "Alpha" with any
                // Closed date gives "Alpha *". No change is raised for DisplayName, so a binding
                // sees the new text only when it reads the property again.
                return closed.HasValue ? Name + " *" : Name;
            }
        }

        [Display(Order = 4)]
        [DisplayName("Closed")]
        [ReadOnly(false)]
        public DateTime? Closed
        {
            get => closed;
            set
            {
                // Nullable comparison: null to null returns early, while null to a date or a date
                // to null counts as a change.
                if (closed == value)
                {
                    return;
                }

                closed = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Created")]
        [ReadOnly(true)]
        public DateTime Created
        {
            get => created;
            set
            {
                if (created == value)
                {
                    return;
                }

                created = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Created User")]
        [ReadOnly(true)]
        public string CreatedUser
        {
            get => createdUser;
            set
            {
                if (createdUser == value)
                {
                    return;
                }

                createdUser = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime LastEdit
        {
            get => lastEdit;
            set
            {
                if (lastEdit == value)
                {
                    return;
                }

                lastEdit = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Lastedit User")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get => lastEditUser;
            set
            {
                if (lastEditUser == value)
                {
                    return;
                }

                lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        public decimal FinacingRate
        {
            get => finacingRate;
            set
            {
                // Decimal equality ignores scale, so replacing 1.0 with 1.00 is treated as no
                // change and raises nothing.
                if (finacingRate == value)
                {
                    return;
                }

                finacingRate = value;
                NotifyPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Listeners hear about the data property before the possible switch to Modified below,
            // which raises its own ObjectState and ObjectStateImage notifications.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Property names exempt from marking the row Modified; the list is rebuilt on every
            // call and matched by exact, case-sensitive name.
            var omit = new List<string>
            {
                "ObjectState",
                "IsExpanded",
                "ObjectStateImage"
            };

            // Only moves Unchanged to Modified, so an Added or Deleted row keeps its state.
            // Setting ObjectState here re-enters this method with "ObjectState", which is in omit,
            // so there is no loop.
            if (!omit.Contains(propertyName) && ObjectState == ObjectState.Unchanged)
            {
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
