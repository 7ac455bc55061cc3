/*
 * Bundles several lookup sets in one object: integer keys mapped to strings in Products, and lists
 * of products, billing terms and recursion terms.
 */
using System.Collections.Generic;

namespace CloudFactorySystem.Contracts.DTOs
{
    public class SupportDataDTO
    {
        public Dictionary<int, string> Products { get; set; }
        public List<CloudFactoryProductDTO> CloudFactoryProducts { get; set; }
        public List<BillingTermSimpleDTO> BillingTerms { get; set; }
        public List<RecursionTermSimpleDTO> RecursionTerms { get; set; }
    }
}
