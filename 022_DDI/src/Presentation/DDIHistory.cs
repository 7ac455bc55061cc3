/*
 * One audit record of a change to a DDI, holding the column, the event, the old and new values,
 * and when and by whom it was last edited; the Display attributes set the order of the visible
 * columns.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DDI.Presentation
{
    public class DDIHistory
    {
        private int _ID;

        /// <summary>
        /// Kept out of automatically generated fields, so the record's own ID is never shown as a
        /// column.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int ID
        {
            get
            {
                return _ID;
            }

            set
            {
                _ID = value;
            }
        }

        [Display(Order = 1)]
        public int DDIId { get; set; }

        [Display(Order = 2)]
        public string ColumnName { get; set; }

        [Display(Order = 3)]
        public string Event { get; set; }

        [Display(Order = 4)]
        public string OldValue { get; set; }

        [Display(Order = 5)]
        public string NewValue { get; set; }

        [Display(Order = 6)]
        public DateTime LastEdit { get; set; }

        [Display(Order = 7)]
        public string LastEditUser { get; set; }
    }
}
