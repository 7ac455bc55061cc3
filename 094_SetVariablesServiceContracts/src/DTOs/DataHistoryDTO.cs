/*
 * Describes one recorded change: the table, column and row it touched, the event, the old and new
 * values, and who last edited it and when.
 */
using System;

namespace SetVariablesService.Contracts.DTOs
{
    public class DataHistoryDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// WLOperatorId, CompanyId and TableRowId are nullable, so a record need not carry any of
        /// them.
        /// </summary>
        public int? WLOperatorId { get; set; }
        public int? CompanyId { get; set; }
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string Identifier { get; set; }
        public string Event { get; set; }
        /// <summary>
        /// OldValue and NewValue are strings, so every column's value travels as text.
        /// </summary>
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public int? TableRowId { get; set; }
    }
}
