/*
 * Request body for INumberRangeService.RangeUpdate, which returns a PortingDTO. Start and End
 * bound the range as longs. NumberType alone is nullable, so it can be omitted while
 * RangeUpdateType cannot.
 */
using BackendService.OCH.Contracts.DTO.Transport.Enums;

namespace BackendService.OCH.Contracts.DTO.Transport
{
    public class RangeUpdateDTO
    {
        #region properties

        public long Start { get; set; }
        public long End { get; set; }
        public RangeUpdateType RangeUpdateType { get; set; }
        public string ChargingInfo { get; set; }
        public string RoutingInfo { get; set; }
        public string Municipality { get; set; }
        public string SPC { get; set; }
        public string RangeHolder { get; set; }
        public string NetworkOperator { get; set; }
        public string ServiceOperator { get; set; }
        public NumberType? NumberType { get; set; }

        #endregion properties
    }
}
