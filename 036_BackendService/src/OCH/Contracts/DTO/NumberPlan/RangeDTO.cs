/*
 * Describes one number range in the plan. It gives the range holder, network operator and service
 * operator each as CPS code plus name, along with routing, charging and location data, string
 * range bounds and a start and end date. It matches PortabilityDTO apart from the RangeHolder
 * pair. EndDate is a non-nullable DateTime, so it can never be null and defaults to
 * DateTime.MinValue.
 */
using System;

namespace BackendService.OCH.Contracts.DTO.NumberPlan
{
    public class RangeDTO
    {
        public string NumberType { get; set; }
        public string Municipality { get; set; }
        public string SPC { get; set; }
        public string RoutingInfo { get; set; }
        public string ChargingInfo { get; set; }
        public string NetworkOperatorCps { get; set; }
        public string NetworkOperatorName { get; set; }
        public string ServiceOperatorCps { get; set; }
        public string ServiceOperatorName { get; set; }
        public string RangeHolderCps { get; set; }
        public string RangeHolderName { get; set; }
        public string PortingCase { get; set; }
        public string RangeStart { get; set; }
        public string RangeEnd { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public long OchOrderNumber { get; set; }
    }
}
