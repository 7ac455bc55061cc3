/*
 * Records one change to stored data: the table, column, identifier and row ID, an event string,
 * the old and new values, and who edited it and when.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class DataHistoryDTO
    {
        public int Id { get; set; }

        public int? WLOperatorId { get; set; }

        public int? Company { get; set; }

        public string TableName { get; set; }

        public string ColumnName { get; set; }

        public string Identifier { get; set; }

        public string Event { get; set; }

        /// <summary>
        /// Old and new values are held as strings whatever the column type.
        /// </summary>
        public string OldValue { get; set; }

        public string NewValue { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public int? TableRowId { get; set; }
    }
}
