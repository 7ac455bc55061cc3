/*
 * Transport record for one number range, returned by INumberRangeService.UpdatePortability. It
 * carries the range holder, network operator and service operator as CPS id plus name, along with
 * enum-typed porting case and number type, routing and charging data, and a validity window.
 */
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using System;

namespace BackendService.OCH.Contracts.DTO.Transport
{
    public class NumberRangeDTO
    {
        #region Properties
        public string Type { get; set; }
        public string RangeHolderCPSID { get; set; }
        public string RangeHolderName { get; set; }
        public string NetworkOperatorCPSID { get; set; }
        public string NetworkOperatorName { get; set; }
        public string ServiceOperatorCPSID { get; set; }
        public string ServiceOperatorName { get; set; }
        /// <summary>
        /// Bounds are longs, unlike the strings in RangeDTO, so they compare numerically, but a
        /// leading zero cannot be kept.
        /// </summary>
        public long FirstPhoneNumber { get; set; }
        public long LastPhoneNumber { get; set; }
        public PortingCase PortingCase { get; set; }
        public string Municipality { get; set; }
        public string SPC { get; set; }
        public NumberType NumberType { get; set; }
        public string RoutingInfo { get; set; }
        public string ChargingInfo { get; set; }
        public DateTime StartTime { get; set; }
        /// <summary>
        /// EndTime is the only nullable value; StartTime defaults to DateTime.MinValue when never
        /// set.
        /// </summary>
        public DateTime? EndTime { get; set; }
        public string LUBO { get; set; }
        public bool IsEditable { get; set; }
        #endregion Properties
    }
}
