/*
 * Carries one history entry for a mobile record: a MobileId, the column that changed, an event
 * label, the old and new values as text, and when and by whom the edit was made. Each property is
 * a private field whose setter returns early on an equal value and otherwise calls
 * NotifyPropertyChanged. That method raises PropertyChanged for bound views. Unlike Mobile, this
 * class has no ObjectState, so setting its properties never marks anything as modified.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Reseller.Presentations
{
    public class MobileHistory : INotifyPropertyChanged
    {
        int mobileId;
        /// <summary>
        /// MobileId is read-only and has no Display Order, while the other six properties are
        /// ordered 1 to 6.
        /// </summary>
        [DisplayName("Mobile Id")]
        [System.ComponentModel.ReadOnly(true)]
        public int MobileId
        {
            get { return mobileId; }
            set
            {
                if (mobileId == value)
                    return;

                this.mobileId = value;
                NotifyPropertyChanged();
            }
        }

        string columnName;
        [DisplayName("Column Name")]
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [System.ComponentModel.ReadOnly(true)]
        public string ColumnName
        {
            get { return columnName; }
            set
            {
                if (columnName == value)
                    return;

                this.columnName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Named eventVal because event is reserved in C#; the public property can still be called
        /// Event.
        /// </summary>
        string eventVal;
        [DisplayName("Event")]
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [System.ComponentModel.ReadOnly(true)]
        public string Event
        {
            get { return eventVal; }
            set
            {
                if (eventVal == value)
                    return;

                this.eventVal = value;
                NotifyPropertyChanged();
            }
        }
        string oldValue;
        [DisplayName("Old Value")]
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [System.ComponentModel.ReadOnly(true)]
        public string OldValue
        {
            get { return oldValue; }
            set
            {
                if (oldValue == value)
                    return;

                this.oldValue = value;
                NotifyPropertyChanged();
            }
        }
        string newValue;
        [DisplayName("New Value")]
        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [System.ComponentModel.ReadOnly(true)]
        public string NewValue
        {
            get { return newValue; }
            set
            {
                // Both sides are strings, so null and an empty NewValue count as different, and
                // changing from one to the other raises PropertyChanged.
                if (newValue == value)
                    return;

                this.newValue = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike Mobile.LastEdit, this is a non-nullable DateTime, so an entry that is never set
        /// reads DateTime.MinValue.
        /// </summary>
        System.DateTime lastEdit;
        [DisplayName("Last Edit")]
        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        [System.ComponentModel.ReadOnly(true)]
        public System.DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                if (lastEdit == value)
                    return;

                this.lastEdit = value;
                NotifyPropertyChanged();
            }
        }

        string lastEditUser;
        [DisplayName("Edited By")]
        [System.ComponentModel.DataAnnotations.Display(Order = 6)]
        [System.ComponentModel.ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                if (lastEditUser == value)
                    return;

                this.lastEditUser = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Notifies subscribers of the property change.
        /// </summary>
        /// <param name="propertyName">Name of the property used to notify listeners.  This
        /// value is optional and can be provided automatically when invoked from compilers that
        /// support <see cref="CallerMemberNameAttribute"/>.</param>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null check covers an entry that no view has subscribed to yet; the setter has
            // already stored the value either way.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
