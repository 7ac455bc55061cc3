/*
 * Describes one history entry of a set variable for a read-only grid. Members marked
 * AutoGenerateField = false get no generated column, and the rest appear in Display Order 1 to 7
 * under their DisplayName headers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SetVariables.Presentations
{
    /// <summary>
    /// One change of a set variable, shown read-only in the history dialog; old and new values are
    /// text whatever the column type.
    /// </summary>
    public class SetVariableHistoryModel
    {
        /// <summary>
        /// The ids and table keys stay on the row for any code that reads it, but they never show
        /// as columns.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int Id { get; set; }

        [Display(AutoGenerateField = false)]
        public int? WLOperatorId { get; set; }

        [Display(AutoGenerateField = false)]
        public int? CompanyId { get; set; }

        [Display(AutoGenerateField = false)]
        public string TableName { get; set; }

        [Display(AutoGenerateField = false)]
        public int? TableRowId { get; set; }

        [Display(Order = 1)]
        [DisplayName("Column")]
        public string ColumnName { get; set; }

        [Display(Order = 2)]
        [DisplayName("Identifier")]
        public string Identifier { get; set; }

        [Display(Order = 3)]
        [DisplayName("Event")]
        public string Event { get; set; }

        /// <summary>
        /// Because old and new values are strings, they sort as text in the grid, so "10" comes
        /// before "9".
        /// </summary>
        [Display(Order = 4)]
        [DisplayName("Old Value")]
        public string OldValue { get; set; }

        [Display(Order = 5)]
        [DisplayName("New Value")]
        public string NewValue { get; set; }

        [Display(Order = 6)]
        [DisplayName("Last Edit")]
        public DateTime? LastEdit { get; set; }

        [Display(Order = 7)]
        [DisplayName("Last Edit User")]
        public string LastEditUser { get; set; }
    }
}
