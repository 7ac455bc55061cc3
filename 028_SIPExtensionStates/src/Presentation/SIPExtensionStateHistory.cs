/*
 * Describes one recorded change to a SIP extension state: which column changed, the event, old and
 * new values, and when and by whom. The service fills these from client history results through
 * its mapper. The attributes tell a grid or property editor how to show each field: a caption, a
 * column order from 1 to 7, and read-only.
 */
using Caliburn.Micro;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SIPExtensionStates.Presentation
{
    /// <summary>
    /// Only plain properties over backing fields, with no change notification, so an edit after
    /// binding does not refresh the view on its own.
    /// </summary>
    public class SIPExtensionStateHistory
    {
        private int id;
        private int sipExtensionStateId;
        private string columnName;
        /// <summary>
        /// The @ prefix lets the C# keyword event be used as a field name.
        /// </summary>
        private string @event;
        private string oldValue;
        private string newValue;
        private DateTime? lastEdit;
        private string lastEditUser;

        /// <summary>
        /// Id carries no Display Order, unlike the seven properties below it.
        /// </summary>
        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get => id;
            set => id = value;
        }

        /// <summary>
        /// Links the entry to the SIPExtensionState row it belongs to.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("SIPExtensionStateId")]
        [ReadOnly(true)]
        public int SIPExtensionStateId
        {
            get => sipExtensionStateId;
            set => sipExtensionStateId = value;
        }

        [Display(Order = 2)]
        [DisplayName("Column Name")]
        [ReadOnly(true)]
        public string ColumnName
        {
            get => columnName;
            set => columnName = value;
        }

        [Display(Order = 3)]
        [DisplayName("Event")]
        [ReadOnly(true)]
        public string Event
        {
            get => @event;
            set => @event = value;
        }

        [Display(Order = 4)]
        [DisplayName("Old Value")]
        [ReadOnly(true)]
        public string OldValue
        {
            get => oldValue;
            set => oldValue = value;
        }

        [Display(Order = 5)]
        [DisplayName("New Value")]
        [ReadOnly(true)]
        public string NewValue
        {
            get => newValue;
            set => newValue = value;
        }

        /// <summary>
        /// Nullable, so an entry can have no edit time at all.
        /// </summary>
        [Display(Order = 6)]
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime? LastEdit
        {
            get => lastEdit;
            set => lastEdit = value;
        }

        [Display(Order = 7)]
        [DisplayName("Last Edited By")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get => lastEditUser;
            set => lastEditUser = value;
        }

        /// <summary>
        /// Parameterless, so instances can be built empty and then filled through the setters.
        /// </summary>
        public SIPExtensionStateHistory()
        {

        }
    }
}
