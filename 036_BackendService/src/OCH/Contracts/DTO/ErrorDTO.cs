namespace BackendService.OCH.Contracts.DTO
{
    /// <summary>
    /// An error reported on a transaction; Field names the member that caused it and may be null.
    /// Same shape as the TORNELIX ErrorDTO.
    /// </summary>
    public class ErrorDTO
    {
        public int Code { get; set; }
        public string Text { get; set; }
        public string Field { get; set; }
    }
}
