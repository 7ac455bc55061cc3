/*
 * Records one change to a price row: the column, the event, old and new values as strings, and the
 * editor and time; Company is nullable, so a change need not belong to a company.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class PriceListHistoryDTO
    {
        public virtual int Id { get; set; }
        public virtual int? Company { get; set; }
        public virtual int PriceId { get; set; }
        public virtual string ColumnName { get; set; }
        public virtual string Event { get; set; }
        public virtual string OldValue { get; set; }
        public virtual string NewValue { get; set; }
        public virtual DateTime LastEdit { get; set; }
        public virtual string LastEditUser { get; set; }
    }
}
