/*
 * Holds one speed-dial entry as a bindable row for WPF grids and forms. Its attributes choose the
 * generated columns, their order, width and caption, and whether each can be edited. Each setter
 * returns early on an equal value; otherwise it stores the value and calls NotifyPropertyChanged.
 * That method raises PropertyChanged, refreshes the state icon, and moves ObjectState from
 * Unchanged to Modified for any property outside a small filter list. Because the setters flip
 * ObjectState, a caller that fills a new instance through its properties must assign ObjectState
 * after the other properties if the row is to end up Unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Layout;
using WpfControls.Attributes;

namespace SpeedDialsWPF.Presentations
{
    public class SpeedDial : INotifyPropertyChanged
    {
        /// <summary>
        /// The field target keeps the event's delegate field, and so its subscribers, out of binary
        /// serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts as Unchanged. Added and Deleted can only be set from outside, and
        /// NotifyPropertyChanged replaces only Unchanged with Modified, so an Added or Deleted row
        /// keeps its state when edited.
        /// </summary>
        private ObjectState objectState = ObjectState.Unchanged;
        [Display(AutoGenerateField = false)]
        public ObjectState ObjectState
        {
            get { return objectState; }
            set
            {
                if (objectState == value)
                    return;
                objectState = value;
                NotifyPropertyChanged("ObjectState");
            }
        }

        [Display(Order = 1)]
        public string ObjectStateImage
        {
            // Computed from ObjectState with no backing field; it stays current only because
            // NotifyPropertyChanged raises a change for it whenever any other property changes.
            get
            {
                // Pack URI into the Images folder of the WpfControls assembly, so the three images
                // must be resources of that assembly.
                string imageRootPath = @"pack://application:,,,/WpfControls;component/Images/";
                switch (ObjectState)
                {
                    case ObjectState.Modified:
                        return imageRootPath + "Modified.png";
                    case ObjectState.Added:
                        return imageRootPath + "Added.png";
                    case ObjectState.Deleted:
                        return imageRootPath + "Deleted.png";
                    // Unchanged, and any state not listed above, yields null, so a bound image
                    // shows nothing.
                    default:
                        return null;
                }
            }
        }

        int id;
        [ReadOnly(true)]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                // Id is not in the notification filter, so setting it on an Unchanged instance
                // marks it Modified, just like an editable field.
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        int company;
        [ReadOnly(true)]
        [Display(AutoGenerateField = false)]
        public int Company
        {
            get
            {
                return company;
            }
            set
            {
                if (company == value)
                    return;
                company = value;
                NotifyPropertyChanged("Company");
            }
        }

        /// <summary>
        /// Stored as decimal, so the equality guard compares numerically: changing 100 to 100.0
        /// counts as the same value and raises nothing.
        /// </summary>
        decimal extension;
        [Display(Order = 2)]
        [DisplayViewLength(Width = 75)]
        [DisplayName("Extension")]
        [ReadOnly(false)]
        public decimal Extension
        {
            get
            {
                return extension;
            }
            set
            {
                if (extension == value)
                    return;
                extension = value;
                NotifyPropertyChanged("Extension");
            }
        }

        string number;
        [Display(Order = 3)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Number")]
        [ReadOnly(false)]
        public string Number
        {
            get
            {
                return number;
            }
            set
            {
                // String == compares contents, so assigning an equal but separate string raises no
                // event, while null and the empty string count as different values.
                if (number == value)
                    return;
                number = value;
                NotifyPropertyChanged("Number");
            }
        }

        string numberType;
        [Display(AutoGenerateField = false)]
        [ReadOnly(false)]
        public string NumberType
        {
            get
            {
                return numberType;
            }
            set
            {
                if (numberType == value)
                    return;
                numberType = value;
                NotifyPropertyChanged("NumberType");
            }
        }

        string name;
        [Display(Order = 4)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Name")]
        [ReadOnly(false)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value)
                    return;
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        string companyName;
        [Display(Order = 5)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Company Name")]
        [ReadOnly(false)]
        public string CompanyName
        {
            get
            {
                return companyName;
            }
            set
            {
                if (companyName == value)
                    return;
                companyName = value;
                NotifyPropertyChanged("CompanyName");
            }
        }

        string address;
        [Display(Order = 6)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Address")]
        [ReadOnly(false)]
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                if (address == value)
                    return;
                address = value;
                NotifyPropertyChanged("Address");
            }
        }

        string email;
        [Display(Order = 7)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Email")]
        [ReadOnly(false)]
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                if (email == value)
                    return;
                email = value;
                NotifyPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Nullable so an entry can have no phone book. Lifted equality treats null against null as
        /// equal and null against any number as a change.
        /// </summary>
        int? speedDialPhoneBookId;
        [ReadOnly(true)]
        [Display(AutoGenerateField = false)]
        public int? SpeedDialPhoneBookId
        {
            get
            {
                return speedDialPhoneBookId;
            }
            set
            {
                if (speedDialPhoneBookId == value)
                    return;
                speedDialPhoneBookId = value;
                NotifyPropertyChanged("SpeedDialPhoneBookId");
            }
        }

        string speedDialPhoneBookName;
        [Display(Order = 8)]
        [DisplayViewLength(Width = 150)]
        [DisplayName("Phonebook")]
        [ReadOnly(false)]
        public string SpeedDialPhoneBookName
        {
            get
            {
                return speedDialPhoneBookName;
            }
            set
            {
                if (speedDialPhoneBookName == value)
                    return;
                speedDialPhoneBookName = value;
                NotifyPropertyChanged("SpeedDialPhoneBookName");
            }
        }

        bool isMobile;
        [Display(Order = 9)]
        [DisplayViewLength(Width = 100)]
        [DisplayName("Is Mobile")]
        [ReadOnly(false)]
        public bool IsMobile
        {
            get
            {
                return isMobile;
            }
            set
            {
                if (isMobile == value)
                    return;
                isMobile = value;
                NotifyPropertyChanged("IsMobile");
            }
        }

        /// <summary>
        /// Audit fields are ReadOnly but not excluded from generation, so they still appear in
        /// generated views without being editable there; assigning them still marks the row
        /// Modified.
        /// </summary>
        DateTime? created;
        [ReadOnly(true)]
        [DisplayName("Created")]
        public DateTime? Created
        {
            get
            {
                return created;
            }
            set
            {
                if (created == value)
                    return;
                created = value;
                NotifyPropertyChanged("Created");
            }
        }

        string createdUser;
        [ReadOnly(true)]
        [DisplayName("Created User")]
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

        DateTime? lastEdit;
        [ReadOnly(true)]
        [DisplayName("Last Edit")]
        public DateTime? LastEdit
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

        string lastEditUser;
        [ReadOnly(true)]
        [DisplayName("Last Edit User")]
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
        /// Only replacing the list with a different instance raises PhoneBooks; adding or removing
        /// items in the same list raises nothing. PhoneBooks is filtered, so neither case marks the
        /// row Modified.
        /// </summary>
        [Display(AutoGenerateField = false)]
        List<SpeedDialPhoneBook> phoneBooks = new List<SpeedDialPhoneBook>();
        public List<SpeedDialPhoneBook> PhoneBooks
        {
            get
            {
                return phoneBooks;
            }
            set
            {
                if (phoneBooks == value)
                    return;
                phoneBooks = value;
                NotifyPropertyChanged("PhoneBooks");
            }
        }

        /// <summary>
        /// Trace for Name set on an Unchanged row: a nested call raises ObjectStateImage (filtered,
        /// so no state change), then Name is raised, then ObjectState becomes Modified. That setter
        /// comes back here and raises ObjectStateImage again, followed by ObjectState. Listeners
        /// therefore see ObjectStateImage, Name, ObjectStateImage, ObjectState, and only the second
        /// image notification follows the new state.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // This check ends the recursion, because the nested call made for ObjectStateImage
            // skips this branch.
            if (propertyName != "ObjectStateImage")
                NotifyPropertyChanged("ObjectStateImage");

            // The null check covers an object nobody has subscribed to yet; in that case only the
            // state tracking below runs.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            // Names here never turn an Unchanged row into Modified. ObjectState must stay listed,
            // or setting it back to Unchanged would immediately promote it to Modified again.
            List<string> notificationFilter = new List<string>() { "ObjectState", "IsExpanded", "ObjectStateImage", "PhoneBooks" };

            // Only Unchanged is promoted, so Added and Deleted rows keep their state, and an
            // already Modified row raises no further ObjectState event.
            if (!notificationFilter.Contains(propertyName))
                if (ObjectState == ObjectState.Unchanged)
                    ObjectState = ObjectState.Modified;
        }

    }
}
