/*
 * Totals a storage card for one location; LocationName starts empty, never null, while
 * StorageCardProducts starts null.
 */
using System.Collections.Generic;

namespace Warehouse.Contracts.DTO
{
    public class StorageCardDTO
    {
        public decimal TotalPrice { get; set; }
        public int LocationId { get; set; }
        public string LocationName { get; set; } = string.Empty;

        public List<StorageCardProductDTO> StorageCardProducts { get; set; }
    }
}
