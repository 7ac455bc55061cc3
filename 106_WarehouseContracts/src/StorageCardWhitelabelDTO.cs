/*
 * Storage card totals for one operator, declared outside any namespace, with LocationCounters
 * holding an int-to-int map under each int key.
 */
using System.Collections.Generic;
using Warehouse.Contracts.DTO;

public class StorageCardWhitelabelDTO
{
    public int WlOperatorID { get; set; }
    public string WlOperatorName { get; set; }
    public decimal StorageValue { get; set; }

    public List<StorageCardProductDTO> StorageCardProducts { get; set; }
    public Dictionary<int, Dictionary<int, int>> LocationCounters { get; set; }
    public Dictionary<int, string> LocationNames { get; set; }
}
