/*
 * Pairs a unit number with its name.
 */
namespace ContractRating.Contracts.DTOs
{
    public class Unit
    {
        public int UnitNumber { get; set; }
        public string Name { get; set; }
    }
}
