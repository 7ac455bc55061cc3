/*
 * Names one subscription and points back to its operator through WLOperatorID.
 */
namespace ErpService.Contracts.DTO
{
    public class WLSubscriptionDTO
    {
        public int ID { get; set; }
        public int WLOperatorID { get; set; }
        public string Name { get; set; }
        public int AbbType { get; set; }
    }
}
