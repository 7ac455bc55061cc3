/*
 * One unique id in a tally with its update type; a new line reads Missing, the 0 value.
 */
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class WareTallyLineDTO
    {
        public int ID { get; set; }
        public int WareTallyID { get; set; }
        public string WareUniqueID { get; set; }
        public TallyUpdateType TallyUpdateType { get; set; }
    }
}
