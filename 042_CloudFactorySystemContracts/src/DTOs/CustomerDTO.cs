/*
 * Minimal customer record with a string Id, a name and a reference.
 */
using System;

namespace CloudFactorySystem.Contracts.DTOs
{
    public class CustomerDTO
    {
        public String Id { get; set; }
        public string Name { get; set; }
        public string CustomerReference { get; set; }
    }
}
