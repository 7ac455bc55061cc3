/*
 * Carries a single free-text comment in Text, which stays null until it is set.
 */
namespace BackendService.TORNELIX.Contracts.DTO
{
    public class CommentDTO
    {
        public string Text { get; set; }
    }
}
