/*
 * Holds one editable contact person row for a Telerik grid and tracks whether it needs saving.
 * Every setter ignores an equal value; otherwise it stores the new value and calls
 * NotifyPropertyChanged. That method raises PropertyChanged and then, for any property other than
 * the state and its icon, promotes an Unchanged row to Modified. Changing ObjectState also raises
 * a change for ObjectStateImage, so the icon column refreshes. Display attributes decide column
 * order, hidden columns and read-only columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using WpfControls.Layout;

namespace CompanyWPF.Presentation
{
    /// <summary>
    /// Grid row for one company contact person, mapped to and from ContactPersonDTO. Any change
    /// raised through NotifyPropertyChanged moves an Unchanged row to Modified, so the save finds
    /// the edited rows by their state.
    /// </summary>
    public class ContactPerson : INotifyPropertyChanged
    {
        /// <summary>
        /// The row starts Unchanged, and any setter that stores a different value promotes it to
        /// Modified. A row filled through its setters after construction is therefore Modified
        /// unless ObjectState is set back to Unchanged after filling.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        private int id;
        private int companyId;
        private string name;
        private string email;
        private string phoneNumber;
        private string notes;
        private bool invoice;
        private bool reminder;
        private bool quotation;
        private bool order;
        private bool accountStatement;
        private int? sortKey;
        private DateTime created;
        private string createdUser;
        private DateTime? lastEdit;
        private string lastEditUser;

        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get
            {
                return objectState;
            }
            set
            {
                // Equal assignments return early, so setting the same state again raises no
                // PropertyChanged for ObjectState or ObjectStateImage.
                if (objectState == value)
                {
                    return;
                }
                objectState = value;
                // Both names are on NotifyPropertyChanged's ignore list, and that list is what
                // lets a row be reset. Without it, setting a Modified row back to Unchanged would
                // be promoted straight back to Modified by its own notification.
                NotifyPropertyChanged();
                // The name is given explicitly because CallerMemberName would supply ObjectState
                // here. The icon is computed from the state and has no setter of its own to raise
                // it.
                NotifyPropertyChanged(nameof(ObjectStateImage));
            }
        }

        /// <summary>
        /// Pack URI of the state icon inside the WpfControls assembly; null for Unchanged.
        /// </summary>
        [Display(Order = 1)]
        public string ObjectStateImage
        {
            get
            {
                string baseUri = @"pack://application:,,,/WpfControls;component/Images/";

                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return baseUri + "Modified.png";

                    case ObjectState.Added:
                        return baseUri + "Added.png";

                    case ObjectState.Deleted:
                        return baseUri + "Deleted.png";

                    // Unchanged, and any state not listed above, yields null, so the icon cell
                    // stays empty.
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// This column is hidden and read-only, yet its setter still notifies, so assigning a new
        /// Id to an Unchanged row marks it Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                NotifyPropertyChanged();
            }
        }

        [Display(AutoGenerateField = false)]
        [ReadOnly(true)]
        public int CompanyId
        {
            get { return companyId; }
            set
            {
                if (companyId == value)
                {
                    return;
                }

                companyId = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 2)]
        [DisplayName("Name")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Name
        {
            get { return name; }
            set
            {
                // String == compares values ordinally, so null and empty count as different.
                // Changing a null Name to an empty string therefore notifies and promotes the row.
                if (name == value)
                {
                    return;
                }

                name = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 3)]
        [DisplayName("Email")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Email
        {
            get { return email; }
            set
            {
                if (email == value)
                {
                    return;
                }

                email = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 4)]
        [DisplayName("Phone Number")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set
            {
                if (phoneNumber == value)
                {
                    return;
                }

                phoneNumber = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 5)]
        [DisplayName("Notes")]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Notes
        {
            get { return notes; }
            set
            {
                if (notes == value)
                {
                    return;
                }

                notes = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 6)]
        [DisplayName("Invoice")]
        public bool Invoice
        {
            get { return invoice; }
            set
            {
                if (invoice == value)
                {
                    return;
                }

                invoice = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 7)]
        [DisplayName("Reminder")]
        public bool Reminder
        {
            get { return reminder; }
            set
            {
                if (reminder == value)
                {
                    return;
                }

                reminder = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 8)]
        [DisplayName("Quotation")]
        public bool Quotation
        {
            get { return quotation; }
            set
            {
                if (quotation == value)
                {
                    return;
                }

                quotation = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 9)]
        [DisplayName("Order")]
        public bool Order
        {
            get { return order; }
            set
            {
                if (order == value)
                {
                    return;
                }

                order = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 10)]
        [DisplayName("Account Statement")]
        public bool AccountStatement
        {
            get { return accountStatement; }
            set
            {
                if (accountStatement == value)
                {
                    return;
                }

                accountStatement = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 11)]
        [DisplayName("Sort Key")]
        public int? SortKey
        {
            get { return sortKey; }
            set
            {
                // Lifted int? equality treats two nulls as equal and a null against a number as
                // different. Clearing a sort key from 5 to null therefore counts as an edit.
                if (sortKey == value)
                {
                    return;
                }

                sortKey = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Created and the audit columns after it are read-only only in the grid. Their setters
        /// behave like the editable ones, so writing audit values into an Unchanged row promotes
        /// it.
        /// </summary>
        [Display(Order = 12)]
        [DisplayName("Created")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime Created
        {
            get { return created; }
            set
            {
                // DateTime == compares ticks only and ignores Kind. A value with equal ticks but
                // another Kind is therefore not seen as a change.
                if (created == value)
                {
                    return;
                }

                created = value;
                NotifyPropertyChanged();
            }
        }

        [Display(Order = 13)]
        [DisplayName("Created User")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string CreatedUser
        {
            get { return createdUser; }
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

        [Display(Order = 14)]
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public DateTime? LastEdit
        {
            get { return lastEdit; }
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

        [Display(Order = 15)]
        [DisplayName("Last Edit User")]
        [ReadOnly(true)]
        [DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string LastEditUser
        {
            get { return lastEditUser; }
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

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters call this without an argument, so CallerMemberName supplies their own property
        /// name, for example Email from the Email setter.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // This event is raised before the state check, so its handlers still see the row as
            // Unchanged. With no subscribers nothing is raised, but the promotion below still
            // runs.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // The state itself and its icon are not edits; only an Unchanged row is promoted, so
            // new and deleted rows keep their state through later edits.
            var ignorePropertyNames = new List<string> { nameof(ObjectState), nameof(ObjectStateImage) };
            if (!ignorePropertyNames.Contains(propertyName)
                && ObjectState == ObjectState.Unchanged)
            {
                // Assigning the state re-enters this method for ObjectState and ObjectStateImage.
                // Both names are ignored and the row is no longer Unchanged, so the recursion
                // stops after one level. For example, editing Email on a loaded row raises Email,
                // ObjectState and ObjectStateImage, in that order.
                ObjectState = ObjectState.Modified;
            }
        }
    }
}
