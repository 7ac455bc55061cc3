/*
 * Pairs a PlaceHolder string with a Value string; the only constructor takes both, so there is no
 * parameterless one.
 */
namespace Economics.Contracts.DTOs
{
    public class TagDTO
    {
        public TagDTO(string placeHolder, string value)
        {
            PlaceHolder = placeHolder;
            Value = value;
        }
        public string PlaceHolder { get; set; }
        public string Value { get; set; }

    }
}
