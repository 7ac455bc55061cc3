namespace BackendService.OCH.Contracts.DTO
{
    /// <summary>
    /// A rejection of a transaction: a numeric code and its text. Same shape as the TORNELIX
    /// RejectDTO.
    /// </summary>
    public class RejectDTO
    {
        public int Code { get; set; }

        public string Text { get; set; }
    }
}
