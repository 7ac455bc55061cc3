/*
 * Describes one recorded change to a mobile: the column, the event, the old and new values as
 * text, and who edited it and when. Here Company is an Int32 id, not an object.
 */
using System;
using System.Data.Common;

namespace CashReseller.Contracts.DTOs
{
    public class MobileHistoryDTO
    {

        public Int32 Id { get; set; }
        public Int32 WlOperatorId { get; set; }
        public Int32 Company { get; set; }
        public Int32 MobileId { get; set; }
        public String ColumnName { get; set; }
        public String Event { get; set; }
        public String OldValue { get; set; }
        public String NewValue { get; set; }
        public DateTime LastEdit { get; set; }
        public String LastEditUser { get; set; }
    }
}
