/*
 * Carries one product record whose Id is a string, while BillingTerm and RecursionTerm are plain
 * integers.
 */
namespace CloudFactorySystem.Contracts.DTOs
{
    public class CloudFactoryProductDTO
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string SKU { get; set; }
        public string MSProvisioningId { get; set; }
        public int BillingTerm { get; set; }
        public int RecursionTerm { get; set; }
    }
}
