using System;

namespace ContactService.Contracts.DTOs
{
    /// <summary>
    /// One logged change of one column of an other mobile number.
    /// </summary>
    public class MobileNumberOtherHistoryDTO
    {
        public int Id { get; set; }
        public int MobileNumberOtherId { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
