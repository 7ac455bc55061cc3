/*
 * Describes one portability record: number type, location, routing and charging data, and network
 * and service operators as CPS code plus name. It also holds string range bounds and a start and
 * end date. Unlike RangeDTO it has no range holder, and its end date and order number properties
 * are spelled EndDAte and OchOrderNunmber.
 */
using System;

namespace BackendService.OCH.Contracts.DTO.NumberPlan
{
    public class PortabilityDTO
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
        public string PortingCase { get; set; }
        public string RangeStart { get; set; }
        public string RangeEnd { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDAte { get; set; }
        public long OchOrderNunmber { get; set; }
    }
}
