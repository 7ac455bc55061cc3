/*
 * Holds one line of an EconomicJobHeaderDTO, linked back by EconomicJobHeaderID, with product,
 * quantity, price, discount and a Transferred flag.
 */
namespace Economics.Contracts.DTOs
{
    public class EconomicJobLineDTO
    {
        public int Id { get; set; }

        public int EconomicJobHeaderID { get; set; }


        public int? Sort { get; set; }

        public string Description { get; set; }


        public string ProductNumber { get; set; }


        /// <summary>
        /// The amount fields are nullable, so a line may leave quantity, price or discount unset.
        /// </summary>
        public decimal? UnitNumber { get; set; }
        public decimal? Quantity { get; set; }

        public decimal? UnitNetPrice { get; set; }

        public decimal? DiscountAsPercent { get; set; }

        public bool Transferred { get; set; }

        public int? Company { get; set; }

    }
}
