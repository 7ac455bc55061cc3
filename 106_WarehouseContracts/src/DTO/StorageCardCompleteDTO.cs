/*
 * Bundles a storage card with its movements and an int per (WlId, LocationId) pair, looked up by
 * the pair's values.
 */
using System.Collections.Generic;

namespace Warehouse.Contracts.DTO
{
    public class StorageCardCompleteDTO
    {
        public StorageCardDTO StorageCard { get; set; }
        public Dictionary<(int WlId, int LocationId), int> LocationCounters { get; set; }
        public List<StorageMovementDTO> StorageMovements { get; set; }
    }
}
