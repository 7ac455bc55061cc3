/*
 * Maps an Id to a customer number string, an optional entity id and a non-nullable last-updated
 * time.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class DeepdeskInfoDTO
    {
        public int Id { get; set; }
        public string CustomerNumber { get; set; }
        public int? EntityId { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}
