/*
 * Describes one history row as a plain data class with no change notification, so a bound grid
 * does not see later edits to its values. Display attributes order the shown columns 1 to 7, give
 * them headers and mark them read-only.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace PhoneActionAutomations.Presentations
{
    /// <summary>
    /// One recorded change of a phone automation, shown read-only in the history dialog; old and
    /// new values are text whatever the column type.
    /// </summary>
    public class PhoneAutomationHistory
    {
        [DisplayName("Id")]
        [Display(Order = 1)]
        [ReadOnly(true)]
        public int Id { get; set; }

        /// <summary>
        /// Not generated as a column, like CompanyId below; both stay on the row for code but are
        /// never shown.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int PhoneAutomationId { get; set; }

        [Display(AutoGenerateField = false)]
        public int CompanyId { get; set; }

        [Display(Order = 2)]
        [DisplayName("Column")]
        [ReadOnly(true)]
        public string ColumnName { get; set; }

        [Display(Order = 3)]
        [DisplayName("Event")]
        [ReadOnly(true)]
        public string Event { get; set; }

        [Display(Order = 4)]
        [DisplayName("Old Value")]
        [ReadOnly(true)]
        public string OldValue { get; set; }

        [Display(Order = 5)]
        [DisplayName("New Value")]
        [ReadOnly(true)]
        public string NewValue { get; set; }

        [Display(Order = 6)]
        [DisplayName("Last Edit")]
        [ReadOnly(true)]
        public DateTime LastEdit { get; set; }

        [Display(Order = 7)]
        [DisplayName("Last Edit User")]
        [ReadOnly(true)]
        public string LastEditUser { get; set; }
    }
}
