/*
 * Describes one column formatting entry. It holds the jalvoTraID and column it applies to, a
 * column value, the FormattingID and its formatting value, an optional OperatorId and nullable
 * audit fields.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class JalvoTraColumnFormattingDTO
    {
        public int ID { get; set; }
        public int? OperatorId { get; set; }
        public int jalvoTraID { get; set; }
        public string ColumnName { get; set; }
        public int FormattingID { get; set; }
        public string ColumnValue { get; set; }
        public string FormattingValue { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? Lastedit { get; set; }
        public string LasteditUser { get; set; }
    }
}
