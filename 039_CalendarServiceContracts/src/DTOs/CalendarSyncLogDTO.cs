/*
 * Plain data holder for one synchronization run of a company: start and end times plus integer
 * counters.
 */
using System;

namespace CalendarService.Contracts.DTOs
{
    public class CalendarSyncLogDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int EmailFetch { get; set; }
        public int EventsFetch { get; set; }
        public int EventSynchronization { get; set; }
        public int DataUpdate { get; set; }
        public int TotalSynchronized { get; set; }
        public int TotalEmails { get; set; }
        public int EmailsNotSynched { get; set; }
        /// <summary>
        /// Typed as int rather than bool, like the counters around it.
        /// </summary>
        public int HasChanges { get; set; }
        public int EmailsWithNoEvents { get; set; }
    }
}
