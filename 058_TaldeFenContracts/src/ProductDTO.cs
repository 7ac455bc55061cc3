/*
 * Holds a product for one operator ID; both external IDs are strings, so they default to null, not
 * zero.
 */
namespace TaldeFen.Contracts
{
    public class ProductDTO
    {
        public int ID {
            get; set; }

        public int WlOperatorID {
            get; set; }

        public string Name {
            get; set; }

        public string Description {
            get; set; }

        public string EconomicProductID { get; set; }

        public string EconomicSubscriptionID { get; set; }
    }
}
