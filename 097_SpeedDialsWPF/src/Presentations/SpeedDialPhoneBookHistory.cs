/*
 * Holds one audit record for a change to a speed-dial phone book: column, event, old and new
 * values as strings, and the time and user of the change. Its shape matches the other history
 * records, except that it points at a phone book id. Properties are read-only in generated views
 * and raise PropertyChanged only when the value differs; nothing tracks an edit state.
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
    /// INotifyPropertyChanged lets bindings follow values set after the record is bound.
    /// </summary>
    public class SpeedDialPhoneBookHistory : INotifyPropertyChanged
    {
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
        /// Stores the phone book id as a plain int; the record holds no name or reference for the
        /// book.
        /// </summary>
        int speedDialPhoneBookId;
        [ReadOnly(true)]
        [DisplayName("Phone Book Id")]
        public int SpeedDialPhoneBookId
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
        /// Values are strings, so numeric old and new values compare and sort as text, putting "10"
        /// before "9".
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
        /// Shares Order 3 with OldValue, so Order alone does not fix which comes first.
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
              // Because equal strings are skipped, re-assigning the same text raises nothing,
              // while changing null to empty and back raises an event each time.
              if (newValue == value)
                    return;
                newValue = value;
                NotifyPropertyChanged("NewValue");
            }
        }

        /// <summary>
        /// DateTime is not nullable here, so a record built without a time shows DateTime.MinValue.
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

        /// <summary>
        /// Holds the user as text only; ReadOnly with Order 5 places it last among the ordered
        /// columns.
        /// </summary>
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
        /// A plain raise with a null check for unsubscribed instances; there is no state promotion
        /// or icon notification here.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
