/*
 * Holds one audit record for a change to a phone book extension row: the column, the event, old
 * and new values as text, and the time and user of the edit. All displayed properties are
 * read-only in generated views, and setters raise PropertyChanged only on a real change. There is
 * no ObjectState, so assigning values never marks the record as edited.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using WpfControls.Layout;
using WpfControls.Attributes;

namespace SpeedDialsWPF.Presentations
{ 
    /// <summary>
    /// Raises PropertyChanged per property, so bound grids update values assigned after display.
    /// </summary>
    public class SpeedDialPhoneBookExtensionHistory : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized on the field target keeps handlers out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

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
                if (id == value)
                    return;
                id = value;
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Refers to the extension row by its int id only; it has a caption but no Order.
        /// </summary>
        int speedDialPhoneBookExtensionId;
        [ReadOnly(true)]
        [DisplayName("Phone Book Extension Id")]
        public int SpeedDialPhoneBookExtensionId
        {
            get
            {
                return speedDialPhoneBookExtensionId;
            }
            set
            {
                if (speedDialPhoneBookExtensionId == value)
                    return;
                speedDialPhoneBookExtensionId = value;
                NotifyPropertyChanged("SpeedDialPhoneBookExtensionId");
            }
        }

        string columnName;
        [Display(Order = 1)]
        [DisplayViewLength(Width = 150)]
        [ReadOnly(true)]
        [DisplayName("Column Name")]
        public string ColumnName
        {
            get
            {
                return columnName;
            }
            set
            {
                if (columnName == value)
                    return;
                columnName = value;
                NotifyPropertyChanged("ColumnName");
            }
        }

        /// <summary>
        /// The Event property is backed by hEvent; code must assign through Event to get the
        /// notification.
        /// </summary>
        string hEvent;
        [Display(Order = 2)]
        [DisplayViewLength(Width = 150)]
        [ReadOnly(true)]
        [DisplayName("Event")]
        public string Event
        {
            get
            {
                return hEvent;
            }
            set
            {
                if (hEvent == value)
                    return;
                hEvent = value;
                NotifyPropertyChanged("Event");
            }
        }

        /// <summary>
        /// Old and new values are plain strings; an empty string and null count as different, so
        /// switching between them raises an event.
        /// </summary>
        string oldValue;
        [Display(Order = 3)]
        [DisplayViewLength(Width = 150)]
        [ReadOnly(true)]
        [DisplayName("Old Value")]
        public string OldValue
        {
            get
            {
                return oldValue;
            }
            set
            {
                if (oldValue == value)
                    return;
                oldValue = value;
                NotifyPropertyChanged("OldValue");
            }
        }

        string newValue;
        /// <summary>
        /// Has the same Order 3 as OldValue, so Order does not set which of the two comes first.
        /// </summary>
        [Display(Order = 3)]
        [DisplayViewLength(Width = 150)]
        [ReadOnly(true)]
        [DisplayName("New Value")]
        public string NewValue
        {
            get
            {
                return newValue;
            }
            set
            {
                if (newValue == value)
                    return;
                newValue = value;
                NotifyPropertyChanged("NewValue");
            }
        }

        /// <summary>
        /// Not nullable, so an unset record holds DateTime.MinValue. The == operator compares
        /// ticks, so two times differing only in Kind count as equal.
        /// </summary>
        DateTime lastEdit;
        [Display(Order = 4)]
        [ReadOnly(true)]
        [DisplayName("Last Edit")]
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

        string lastEditUser;
        [Display(Order = 5)]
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
        /// Only raises the event, with no icon refresh or state promotion, unlike the editable row
        /// classes.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
