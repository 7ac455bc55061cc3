/*
 * Request body for INumberRangeService.UpdatePortability: the first and last numbers of the range
 * plus its new values. NumberType and PortingCase are non-nullable enums, so unset ones arrive as
 * their defaults.
 */
using BackendService.OCH.Contracts.DTO.Transport.Enums;

namespace BackendService.OCH.Contracts.DTO.Transport
{
    public class PortabilityUpdateDTO
    {
        #region Properties

        public long FirstPhoneNumber { get; set; }
        public long LastPhoneNumber { get; set; }
        public string SPC { get; set; }
        public NumberType NumberType { get; set; }
        public string Municipality { get; set; }
        public string RoutingInfo { get; set; }
        public string ChargingInfo { get; set; }
        public string ServiceOperatorCPSID { get; set; }
        public PortingCase PortingCase { get; set; }

        #endregion Properties
    }
}
