namespace BackendService.OCH.Contracts.DTO
{
    /// <summary>
    /// A free-text comment on a transaction. Same shape as the TORNELIX CommentDTO.
    /// </summary>
    public class CommentDTO
    {
        public string Text { get; set; }
    }
}
