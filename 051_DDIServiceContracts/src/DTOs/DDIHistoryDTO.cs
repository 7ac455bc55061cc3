/*
 * Records one change to a DDI: the column, the event, the old and new values as strings, and who
 * made the edit and when.
 */
using System;

namespace DDIService.Contracts.DTOs
{
    public class DDIHistoryDTO
    {
        public int Id { get; set; }
        public int DDIId { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
