/*
 * Same shape as BillingTermSimpleDTO, with an extra KnownAs string.
 */
namespace CloudFactorySystem.Contracts.DTOs
{
    public class RecursionTermSimpleDTO
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public int Months { get; set; }
        public string KnownAs { get; set; }
    }
}
