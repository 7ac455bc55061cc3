/*
 * One unique id moving IN or OUT under a storage movement, whose id is a long.
 */
using Warehouse.Contracts.Enums;

namespace Warehouse.Core.Mappers
{
    public class StorageMovementDetailDTO
    {
        public long StorageMovementID { get; set; }
        public int WlOperatorID { get; set; }
        public string UniqueID { get; set; }
        public MoveStatus MoveStatus { get; set; }
    }
}
