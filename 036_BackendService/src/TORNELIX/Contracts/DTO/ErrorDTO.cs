/*
 * Describes one error as a numeric code, message text and the name of the field it concerns.
 */
namespace BackendService.TORNELIX.Contracts.DTO
{
    public class ErrorDTO
    {
        public int Code { get; set; }
        public string Text { get; set; }
        public string Field { get; set; }
    }
}
