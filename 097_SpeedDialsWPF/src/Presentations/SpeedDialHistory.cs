/*
 * Holds one audit record of a change to a speed-dial entry: the column, the event, the old and new
 * values as text, and when and by whom the change was made. Every property is marked ReadOnly for
 * generated views, and each setter raises PropertyChanged only when the value actually differs. No
 * ObjectState is tracked, so nothing here is ever marked Modified.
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
    /// Implements INotifyPropertyChanged so bound grids refresh when a record's values are assigned
    /// after it is shown.
    /// </summary>
    public class SpeedDialHistory : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized on the field target keeps subscribers out of binary serialization.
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
        /// Refers to the speed-dial entry by number only; no object reference is kept.
        /// </summary>
        int speedDialId;
        [ReadOnly(true)]
        [DisplayName("Speeddial Id")]
        public int SpeedDialId
        {
            get
            {
                return speedDialId;
            }
            set
            {
                if (speedDialId == value)
                    return;
                speedDialId = value;
                NotifyPropertyChanged("SpeedDialId");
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
        /// Values are held as strings, so comparisons and sorting on them are textual: "10" sorts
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
        /// Shares Order 3 with OldValue, so Order alone doesn't decide which of the two columns
        /// comes first.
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
        /// Not nullable, so a record never given a time holds DateTime.MinValue rather than null,
        /// and the guard then ignores an assignment of MinValue.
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
        /// Plain notification with no icon refresh and no state change, since these records have
        /// nothing to track.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
