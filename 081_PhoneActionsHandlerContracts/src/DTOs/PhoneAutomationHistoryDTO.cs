/*
 * Records one change to a phone automation: the column, the event, the old and new values, and who
 * made the change and when.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    using System;

    public class PhoneAutomationHistoryDTO
    {
        public int Id { get; set; }
        public int PhoneAutomationId { get; set; }
        public int CompanyId { get; set; }

        public string ColumnName { get; set; }
        public string Event { get; set; }
        /// <summary>
        /// Old and new values are strings whatever the column's own type.
        /// </summary>
        public string OldValue { get; set; }
        public string NewValue { get; set; }

        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
