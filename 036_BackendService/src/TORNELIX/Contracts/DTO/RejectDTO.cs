/*
 * Describes a rejection as a numeric code with accompanying text, both freely settable.
 */
namespace BackendService.TORNELIX.Contracts.DTO
{
    public class RejectDTO
    {
        public int Code { get; set; }

        public string Text { get; set; }
    }
}
