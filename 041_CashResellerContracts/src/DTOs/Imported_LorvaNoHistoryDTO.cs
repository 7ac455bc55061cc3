/*
 * Describes one recorded change to an imported row: the column, the event, the old and new values
 * as text, and who edited it and when, with ImportedId naming the row.
 */
using System;
using System.Data.Common;
using CashReseller.Contracts.DTOs;

namespace CashReseller.Contracts.DTOs
{
    public class Imported_LorvaNoHistoryDTO
    {

        public Int32 Id { get; set; }
        public Int32 WlOperatorId { get; set; }
        public Int32 ImportedId { get; set; }
        public String ColumnName { get; set; }
        public String Event { get; set; }
        public String OldValue { get; set; }
        public String NewValue { get; set; }
        public DateTime LastEdit { get; set; }
        public String LastEditUser { get; set; }
    }
}
