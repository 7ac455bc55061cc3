/*
 * Pairs a ware with the kind of recount change; the only constructor requires both, so there is no
 * parameterless instance.
 */
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class RecountUpdateDTO
    {
        public RecountUpdateDTO(WareDTO ware, RecountUpdateType recountUpdateType)
        {
            Ware              = ware;
            RecountUpdateType = recountUpdateType;
        }

        public WareDTO          Ware              { get; set; }
        public RecountUpdateType RecountUpdateType { get; set; }
    }
}
