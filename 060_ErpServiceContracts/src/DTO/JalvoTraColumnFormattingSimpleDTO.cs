namespace ErpService.Contracts.DTO
{
    /// <summary>
    /// The same formatting fields as JalvoTraColumnFormattingDTO, without the audit fields.
    /// </summary>
    public class JalvoTraColumnFormattingSimpleDTO
    {
        public int ID { get; set; }
        public int? OperatorId { get; set; }
        public int jalvoTraID { get; set; }
        public string ColumnName { get; set; }
        public int FormattingID { get; set; }
        public string ColumnValue { get; set; }
        public string FormattingValue { get; set; }
    }
}
