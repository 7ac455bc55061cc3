/*
 * Holds one recorded change to a SIP extension for display: which column changed, the event, the
 * old and new values, when, and by whom. Each public property only reads or writes its private
 * field, with no validation or change notification. Every property carries ReadOnly(true) and a
 * DisplayName, so attribute-driven grids and forms show it under that caption and do not let it be
 * edited. Display Order 1 to 7 sets the column order for all properties except Id. The service
 * methods fill lists of these by mapping history DTOs with AutoMapper.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SIPExtensionSystem.Presentation
{
    public class SIPExtensionHistory
    {
        private int id;
        private int sipExtensionId;
        private string columnName;
        /// <summary>
        /// The @ prefix is needed because event is a C# keyword; the property exposes it as Event.
        /// </summary>
        private string @event;
        private string oldValue;
        private string newValue;
        /// <summary>
        /// Nullable, so a history row can have no edit time; the Last Edit column then shows empty.
        /// </summary>
        private DateTime? lastEdit;
        private string lastEditUser;

        /// <summary>
        /// Id has no Display Order, unlike every other property, so it gets no explicit position in
        /// the ordered columns.
        /// </summary>
        [DisplayName("Id")]
        [ReadOnly(true)]
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
            }
        }

        [Display(Order = 1)]
        [DisplayName("SIPExtensionId")]
        [ReadOnly(true)]
        public int SIPExtensionId
        {
            get { return sipExtensionId; }
            set
            {
                sipExtensionId = value;
            }
        }

        [Display(Order = 2)]
        [DisplayName("Column Name")]
        [ReadOnly(true)]
        public string ColumnName
        {
            get { return columnName; }
            set
            {
                columnName = value;

            }
        }

        [Display(Order = 3)]
        [DisplayName("Event")]
        [ReadOnly(true)]
        public string Event
        {
            get { return @event; }
            set
            {
                @event = value;

            }
        }

        [Display(Order = 4)]
        [DisplayName("Old Value")]
        [ReadOnly(true)]
        public string OldValue
        {
            get { return oldValue; }
            set
            {
                oldValue = value;

            }
        }

        [Display(Order = 5)]
        [DisplayName("New Value")]
        [ReadOnly(true)]
        public string NewValue
        {
            get { return newValue; }
            set
            {
                newValue = value;
            }
        }

        [Display(Order = 6)]
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime? LastEdit
        {
            get { return lastEdit; }
            set
            {
                lastEdit = value;
            }
        }

        [Display(Order = 7)]
        [DisplayName("Last Edited By")]
        [ReadOnly(true)]
        public string LastEditUser
        {
            get { return lastEditUser; }
            set
            {
                lastEditUser = value;
            }
        }
    }
}
