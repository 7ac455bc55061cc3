/*
 * Represents one change entry for display: the column that changed, an event label, the old and
 * new values as text, when the edit happened and who made it, plus an ImportedId. Each setter
 * stores a value and calls NotifyPropertyChanged only when it differs from the current one. That
 * method then raises PropertyChanged with the caller's property name. Every property carries
 * ReadOnly(true), so generated fields show the entries without allowing edits.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Reseller.Presentations
{
    public class Imported_LorvaNoHistory : INotifyPropertyChanged
    {
        int importedId;
        /// <summary>
        /// ImportedId has a caption but no Display Order, unlike the other properties, which are
        /// numbered 1 to 6.
        /// </summary>
        [DisplayName("Importeret Id")]
        [System.ComponentModel.ReadOnly(true)]
        public int ImportedId
        {
            get { return importedId; }
            set
            {
                if (importedId == value)
                    return;

                this.importedId = value;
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
        /// The backing field is eventVal because event is a C# keyword and cannot be used as a
        /// plain field name.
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
        /// <summary>
        /// Both values are plain strings, so the setter compares text ordinally: "1.0" and "1"
        /// count as different and each raises PropertyChanged.
        /// </summary>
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
                if (newValue == value)
                    return;

                this.newValue = value;
                NotifyPropertyChanged();
            }
        }

        System.DateTime lastEdit;
        [DisplayName("Last Edit")]
        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        [System.ComponentModel.ReadOnly(true)]
        public System.DateTime LastEdit
        {
            get { return lastEdit; }
            set
            {
                // LastEdit is a non-nullable DateTime, so an entry that never receives one reads
                // DateTime.MinValue rather than null.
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
            // With no subscribers the event is null and nothing is raised; the setter has already
            // stored the value either way.
            if (PropertyChanged != null)
            {
                // The sender is this instance, so a single handler attached to many entries can
                // tell which one changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
