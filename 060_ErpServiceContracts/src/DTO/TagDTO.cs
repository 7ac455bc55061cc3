/*
 * Pairs a placeholder with its value. The two-argument constructor sets both, and the empty one
 * leaves both null.
 */
namespace ErpService.Contracts.DTO
{
    public class TagDTO
    {
        public TagDTO()
        {

        }

        public TagDTO(string placeHolder, string value)
        {
            this.PlaceHolder = placeHolder;
            this.Value = value;
        }

        public string PlaceHolder { get; set; }

        public string Value { get; set; }
    }
}
