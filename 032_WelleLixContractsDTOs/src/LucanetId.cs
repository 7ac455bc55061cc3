/*
 * Plain data holder pairing a text name with a 64-bit number.
 */
namespace WelleLix.Contracts.DTOs
{
    public class LucanetId
    {
        public string Name { get; set; }
        public long Id { get; set; }
    }
}
