/*
 * Product record for one WLOperatorId, with its monthly fee and monthly cost as decimals.
 */
namespace CloudFactorySystem.Contracts.DTOs
{
    public class ProductDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }

        public decimal MonthlyFee { get; set; }
        public decimal MonthlyCost { get; set; }
    }
}
